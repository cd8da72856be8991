/*
 * Turns touch gestures into CameraScript calls while the game runs unpaused. A two-finger pinch
 * zooms, opposing vertical drags of two fingers orbit, and a one-finger drag pans. Each gesture
 * acts only when its movement in one frame passes a threshold taken from the screen height.
 */
using UnityEngine;

public class CameraTouchMovement : MonoBehaviour
{


    private static float touchCameraRotationSpeed = 20.0f;
    private static float touchCameraMoveSpeed = -10.0f;
    private static float touchzoomspeed = 3.0f;

    private float rotatedragDistance;
    private float zoomdragDistance;
    private float movedragDistance;


    private SceneManagerScript sc;
    private CameraScript main_script;
    Touch leftTouch;
    Touch rightTouch;
    Vector2 touch1prev;
    Vector2 touch2prev;
    float prevTouchDeltaMag;
        float touchDeltaMag;
    float deltaMagnitudeDiff;
    float diff1;
    float diff2;
    float abs1;
    float abs2;
    float xdiff;
    float ydiff;

	// Use this for initialization
	void Start () {
        sc = GameObject.Find("SceneManager").GetComponent<SceneManagerScript>();
        main_script = GetComponent<CameraScript>();
        // Screen.height / 200 is integer division done before the value is stored as a float, so a
        // 1080-pixel screen gives 5 pixels.
        movedragDistance = Screen.height / 200;
        rotatedragDistance = Screen.height / 200;
        zoomdragDistance = Screen.height / 200;
    }

    // Update is called once per frame
    void Update()
    {
        if (sc.GameStarted && !sc.paused)
        {
            HandleTouchMovement();
        }
    }

    void HandleTouchMovement()
    {
       


        // Two touches on the iPhone.

        if (Input.touchCount == 2)
        {
            // Orders the two touches by x; if their x values are equal, both fields take touch 1.
            leftTouch = Input.GetTouch(0).position.x < Input.GetTouch(1).position.x ? Input.GetTouch(0) : Input.GetTouch(1);
            rightTouch = Input.GetTouch(0).position.x > Input.GetTouch(1).position.x ? Input.GetTouch(0) : Input.GetTouch(1);

            // Store touch's previous positions to calculate how much distance they moved.
            touch1prev = leftTouch.position - leftTouch.deltaPosition;
            touch2prev = rightTouch.position - rightTouch.deltaPosition;

            // Find the magnitude of the vector (the distance) between the two touches.
            prevTouchDeltaMag = (touch2prev - touch1prev).magnitude;
            touchDeltaMag = (rightTouch.position - leftTouch.position).magnitude;

            // Find the difference in the distances between each frame.
            deltaMagnitudeDiff = touchDeltaMag - prevTouchDeltaMag;


            //to zoom
            if (Mathf.Abs(deltaMagnitudeDiff) > zoomdragDistance)
            {
                // Spreading the fingers gives a positive change and moves the camera forward, at
                // the pixel change times 3 per second.
                main_script.ZoomCamera(deltaMagnitudeDiff, touchzoomspeed);
            }
            
            
            diff1 = leftTouch.deltaPosition.y;
            diff2 = rightTouch.deltaPosition.y;


            abs1 = Mathf.Abs(diff1);
            abs2 = Mathf.Abs(diff2);

            //to rotate
            if ((diff1 * diff2) <= 0) { 
                if (abs1 > abs2 && abs1 > rotatedragDistance )
                {
                    main_script.RotateCamera(diff1, touchCameraRotationSpeed* (-1));
                }
                else if (abs2 > abs1 && abs2 > rotatedragDistance )
                {
                    main_script.RotateCamera(diff2, touchCameraRotationSpeed);
                }
            }

        }

        // Runs every frame whatever the touch count, but acts only on exactly one touch.
        HandleSwipeMove();
    }


    void HandleSwipeMove()
    {

     
        
        //one touch on the iphone
        if (Input.touchCount == 1)
        {
            
            xdiff = Input.GetTouch(0).deltaPosition.x;
            ydiff = Input.GetTouch(0).deltaPosition.y;

            // Each axis passes its own threshold check; the negative speed moves the camera
            // opposite to the finger.
            if (Mathf.Abs(xdiff) > movedragDistance)
            {
                //to move horizontally
                main_script.MoveCamera(xdiff, 0, touchCameraMoveSpeed);
            }

            if (Mathf.Abs(ydiff) > movedragDistance)
            {
                //to move vertically
                main_script.MoveCamera(0, ydiff, touchCameraMoveSpeed);
            }
        }
    }
}
