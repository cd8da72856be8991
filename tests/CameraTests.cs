/*
 * Drives the main camera through the keyboard axes, the scroll wheel, the on-screen rotate, zoom
 * and focus buttons, the joystick and touch gestures. Each case compares the camera's position or
 * rotation before and after a set number of frames or seconds. Input state is static, so each test
 * resets or clears what it set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class CameraTests
{
    static readonly PointerEventData Press = new PointerEventData();

    [Fact]
    public void CameraZoomsPansRotatesAndFocusesOnThePlayer()
    {
        var scene = World.StartLevel(4);
        Transform cam = Camera.main.transform;
        Input.SetAxis("Horizontal", 1);
        World.Run(3);
        Input.Reset();
        Assert.Equal(80, cam.position.x, 3);

        Vector3 p = cam.position;
        Quaternion turn = cam.rotation;
        Input.SetAxis("Mouse ScrollWheel", 0.1f);
        Input.SetButton("Fire3", true);
        Engine.Frame(World.Step);
        Input.Reset();
        Assert.Equal(p.y - 2.4f * Mathf.Sin(75 * Mathf.Deg2Rad), cam.position.y, 3);
        Assert.Equal(4.5f, Quaternion.Angle(turn, cam.rotation), 2);

        var rotate = World.Get<RotateButton>("RotateButton");
        var zoom = World.Get<ButtonZoom>("ButtonZoom");
        turn = cam.rotation;
        rotate.OnPointerDown(Press);
        zoom.OnPointerDown(Press);
        Engine.Frame(World.Step);
        // Holding both buttons for one frame must turn the camera 3 degrees, within 1.
        Assert.Equal(3, Quaternion.Angle(turn, cam.rotation), 1);
        World.Run(3);
        rotate.OnPointerUp(Press);
        zoom.OnPointerUp(Press);
        // After 3 seconds of held zoom the height must be between 7 and 7.4. Then, with both
        // buttons released, another 0.2 seconds must leave position and rotation exactly as they
        // were.
        Assert.InRange(cam.position.y, 7, 7.4f);
        p = cam.position;
        turn = cam.rotation;
        World.Run(0.2f);
        Assert.True(p == cam.position && turn == cam.rotation);

        World.Get<UI>("UI").ButtonFocus();
        // Focus must aim the camera's forward at the player to within 0.1 degree, straight after
        // the call with no frame run.
        Assert.True(Vector3.Angle(cam.forward, scene.player.transform.position - cam.position) < 0.1f);
    }

    [Fact]
    public void JoystickDragPansTheCameraUntilReleased()
    {
        World.StartLevel(4);
        var joy = World.Get<joystickScript>("Joystick");
        Transform cam = Camera.main.transform;
        Vector3 start = cam.position;
        joy.OnPointerDown(new PointerEventData { position = new Vector2(200, 150) });
        joy.OnDrag(new PointerEventData { position = new Vector2(450, 150) });
        // A drag of 250 pixels straight to the right must give exactly Vector3.right. Half a
        // second of it then pans x by 20, within 0.1.
        Assert.True(joy.InputDirection == Vector3.right);
        World.Run(0.5f);
        Assert.Equal(start.x + 20, cam.position.x, 1);
        joy.OnPointerUp(Press);
        Vector3 released = cam.position;
        World.Run(0.5f);
        Assert.True(joy.InputDirection == Vector3.zero && released == cam.position);
    }

    /// <summary>
    /// Builds a touch at height 360 with the given x and per-frame movement, so gestures differ
    /// only in x spacing and deltas.
    /// </summary>
    static Touch T(float x, float dx, float dy)
    {
        return new Touch { position = new Vector2(x, 360), deltaPosition = new Vector2(dx, dy) };
    }

    [Fact]
    public void TouchPinchTwistAndDragMoveTheCameraOnlyDuringPlay()
    {
        // pinch moves two touches 20 apart each way, twist moves them vertically in opposite
        // directions, and drag moves a single touch 20 to the right.
        Touch[] pinch = { T(500, -20, 0), T(780, 20, 0) }, twist = { T(500, 0, 10), T(780, 0, -5) }, drag = { T(640, 20, 0) };
        // Scene 3 is loaded without starting play, so all three gestures must leave the camera
        // untouched.
        World.Load(3);
        World.Run(0.2f);
        Transform cam = Camera.main.transform;
        Vector3 still = cam.position;
        Quaternion stillTurn = cam.rotation;
        foreach (Touch[] gesture in new[] { pinch, twist, drag })
        {
            Input.SetTouches(gesture);
            World.Run(0.1f);
        }
        Assert.True(still == cam.position && stillTurn == cam.rotation);

        World.StartLevel(4);
        cam = Camera.main.transform;
        Vector3 p = cam.position;
        Input.SetTouches(pinch);
        Engine.Frame(World.Step);
        // Pinching must lower the camera by more than 2 in one frame. Twist and drag must each
        // keep the height within 0.01.
        Assert.True(cam.position.y < p.y - 2);
        Quaternion turn = cam.rotation;
        p = cam.position;
        Input.SetTouches(twist);
        Engine.Frame(World.Step);
        Assert.True(Quaternion.Angle(turn, cam.rotation) > 3 && Mathf.Abs(cam.position.y - p.y) < 0.01f);
        p = cam.position;
        Input.SetTouches(drag);
        Engine.Frame(World.Step);
        Assert.True(Vector3.Distance(p, cam.position) > 2 && Mathf.Abs(cam.position.y - p.y) < 0.01f);
        // Calling this with no touches leaves none set for whatever runs next.
        Input.SetTouches();
    }
}
