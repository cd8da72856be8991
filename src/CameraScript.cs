/*
 * Drives the main camera from mouse and keyboard, and also takes calls from the touch and button
 * scripts. Once SceneManagerScript reports the game started, Update feeds the scroll wheel, the
 * axes and Fire3 into ZoomCamera, MoveCamera and RotateCamera. Zoom keeps the height between 7 and
 * 60, and movement keeps the height while holding x and z within ±80. The orbit and aim helpers
 * use the pitch in CameraXYRotationInRad to find the point at height zero under the screen centre.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

    
    public joystickScript jsMovement;
    private static float horizontalSpeed=60.0f;
    private static float zoomspeed = 1200;
    [HideInInspector] 
    public float Camera_Movement_Max_z = 80.0f;
    [HideInInspector] 
    public float Camera_Movement_Min_z = -80.0f;
    
    [HideInInspector] 
    public float Camera_Movement_Max_x = 80.0f;
    [HideInInspector] 
    public float Camera_Movement_Min_x = -80.0f;
    
    [HideInInspector] 
    private float MaxCamera_Movement_Y = 60.0f;
    private static float MinCamera_Movement_Y = 7.0f; 
    

    private static float CameraRotationSpeed = 150;
    private float CameraXYRotationInRad = 0.785f ;
    private SceneManagerScript sc;
    private float zoom;
    private float movev;
    private float moveh;
    private float y;
    private float x;
    private float z;
    private Ray ray;
    private Vector3 lookat_position;
    void Start () {
        sc = GameObject.Find ("SceneManager").GetComponent<SceneManagerScript> ();
        // Replaces the field's initial value; the geometry below assumes the camera looks down at
        // this 75 degree pitch.
        CameraXYRotationInRad =	75.0f * Mathf.Deg2Rad;		
        DynamicGI.UpdateEnvironment();
    }
    // Update is called once per frame
    void Update() {
        if (sc.GameStarted)
        {
            ZoomCamera(Input.GetAxis("Mouse ScrollWheel"), zoomspeed);
            MoveCamera(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), horizontalSpeed);
            
            if (Input.GetButton("Fire3")) {
                RotateCamera(1.5f, CameraRotationSpeed);
            }
        }
    }
    //Movements:

    public void ZoomCamera(float amount, float speed) {
        // Scroll 0.1 with speed 1200 at 60 fps gives 0.1 * 1200 / 60 = 2 units. A step that leaves
        // the height band is undone rather than clamped.
        zoom = (amount * speed) * Time.deltaTime;
        transform.position += transform.forward * (zoom);
        if (transform.position.y < MinCamera_Movement_Y) {
            transform.position -= transform.forward * zoom;
        }
        if (transform.position.y > MaxCamera_Movement_Y) {
            transform.position -= transform.forward * zoom;
        }
    }

    public void MoveCamera(float h, float v, float speed)
    {
        y = transform.position.y;
        // Speed scales with height over 60, so at height 30 panning runs at half speed.
        moveh = h * speed * Time.deltaTime *y/MaxCamera_Movement_Y;
        movev = v * speed * Time.deltaTime* y/MaxCamera_Movement_Y;
        transform.Translate(moveh, movev, 0, Space.Self);
        x = transform.position.x;
        z = transform.position.z;

        //Camera Movement limiters
        if (transform.position.x < Camera_Movement_Min_x) { x = Camera_Movement_Min_x; }

        if (transform.position.x > Camera_Movement_Max_x) { x = Camera_Movement_Max_x; }

        if (transform.position.z < Camera_Movement_Min_z) { z = Camera_Movement_Min_z; }

        if (transform.position.z > Camera_Movement_Max_z) { z = Camera_Movement_Max_z; }
        // The height read before Translate is restored, so a tilted camera pans without rising or
        // sinking.
        transform.position = new Vector3(x, y, z);
    }

    void handleJoystick() {
        Vector3 inputDirection = jsMovement.InputDirection;
        if (inputDirection.magnitude != 0.0f && !float.IsNaN(inputDirection.y))
        {
            float y = this.transform.position.y;
            this.transform.Translate(inputDirection * horizontalSpeed * Time.deltaTime, Space.Self);
            float x = this.transform.position.x;
            float z = this.transform.position.z;
            this.transform.position = new Vector3(x, y, z);
        }        
    }

    public void RotateCamera(float direction, float speed)
    {
        ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        // Going y / sin(pitch) along the centre ray reaches height zero, so the pivot is the point
        // on that plane the camera looks at.
        lookat_position = ray.GetPoint(transform.position.y / Mathf.Sin(CameraXYRotationInRad));
        
        // Called from Update, this turns 1.5 * 150 = 225 degrees per second about the world up
        // axis.
        Camera.main.transform.RotateAround(lookat_position, Vector3.up, direction * speed * Time.deltaTime);
    }

    void TiltCamera(float amount, float touchTiltSpeed)
    {
        var tiltvec = new Vector3(amount * Time.deltaTime * touchTiltSpeed ,0, 0);
        transform.Rotate(tiltvec);
    }

    
    public void PointCameraToPosition(Vector3 newPointedPosition)
    {
        Vector3 newPosition = new Vector3(newPointedPosition.x, transform.position.y, newPointedPosition.z);
        // Backs off from the target by y / tan(pitch) horizontally. At height 30 and 75 degrees
        // that is about 8 units, so after LookAt the target sits at screen centre.
        newPosition = newPosition - (newPosition - transform.position).normalized * ( transform.position.y / Mathf.Tan( CameraXYRotationInRad) );
        transform.position = newPosition;
        
        transform.LookAt(newPointedPosition);
    }
        
    internal void ZoomToCameraHeight(float y)
    {
        // At this pitch, moving along forward by the height difference over sin(pitch) lands
        // exactly at height y; going from 40 to 20 is a step of about 20.7 units.
        transform.position += transform.forward * ((transform.position.y  - y) / Mathf.Sin(CameraXYRotationInRad));
    }
}
