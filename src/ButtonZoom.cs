/*
 * Zooms the main camera forward for as long as this UI element is held, by setting a flag on
 * pointer down and up and acting on it every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonZoom : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private SceneManagerScript sc;
    private CameraScript CameraScript;
    private bool ispressed;
    public float amount = 20.0f;

	// Use this for initialization
	void Start () {
        CameraScript = GameObject.Find("MainCamera").GetComponent<CameraScript>();
        sc = GameObject.Find("SceneManager").GetComponent<SceneManagerScript>();
    }
	
	// Update is called once per frame
	void Update () {
        if (ispressed && sc.GameStarted && !sc.paused)
        {
            // With amount 20 and speed 1 the camera steps 20 * deltaTime units along its forward
            // axis per frame, subject to ZoomCamera's height check.
            CameraScript.ZoomCamera(amount, 1.0f);
        }
	}

    public void OnPointerDown(PointerEventData eventData)
    {
        ispressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        ispressed = false;
    }

}
