/*
 * On the object named "Plane", derives the camera's movement limits from its own scale at start:
 * an x scale of 200 gives x limits of ±2. A left pointer press casts through the main camera's
 * PhysicsRaycaster and stores the first hit's world position as the scene manager's marker
 * position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
public class PlatformMarkerScript : MonoBehaviour ,IPointerDownHandler{
	CameraScript cam;
	public SceneManagerScript sceanManager;
	PhysicsRaycaster rc;
	// Use this for initialization
	void Start () {
		rc = Camera.main.GetComponent<PhysicsRaycaster> ();
		if (this.name == "Plane") {
			cam = Camera.main.GetComponent<CameraScript> ();
			cam.Camera_Movement_Max_z = this.gameObject.transform.localScale.y / 100;
			cam.Camera_Movement_Min_z = -1 * this.gameObject.transform.localScale.y / 100;
			cam.Camera_Movement_Max_x = this.gameObject.transform.localScale.x / 100;
			cam.Camera_Movement_Min_x = -1 * this.gameObject.transform.localScale.x / 100;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnPointerDown (PointerEventData eventData){
		if (sceanManager != null && rc != null) {
			if (eventData.button == PointerEventData.InputButton.Left) {
				List<RaycastResult> l = new List<RaycastResult> ();
				rc.Raycast (eventData, l);
				// A press that hits nothing leaves the previous marker position unchanged.
				if (l.Count > 0) {
					sceanManager.MarkerPosition = l [0].worldPosition;
				}
			}
		}
	}
}
