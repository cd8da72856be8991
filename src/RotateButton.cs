/*
 * Turns a held UI button into continuous camera rotation: pointer down and up set and clear a
 * flag, and every frame while it is set, the game has started and is not paused, Update calls
 * RotateCamera.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class RotateButton : MonoBehaviour , IPointerDownHandler, IPointerUpHandler{
	SceneManagerScript sc;
	CameraScript CameraScript;
	bool ispressed;
	// Use this for initialization
	void Start () {
		CameraScript = GameObject.Find ("MainCamera").GetComponent<CameraScript> ();
		sc = GameObject.Find ("SceneManager").GetComponent<SceneManagerScript> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (ispressed && sc.GameStarted && !sc.paused) {
			this.CameraScript.RotateCamera (1,150f);
			Debug.Log ("");
		}
	}
	public void OnPointerDown(PointerEventData eventData)
	{
		ispressed = true;
	}
	public void OnPointerUp (PointerEventData eventData)
	{
		ispressed = false;
	}
}
