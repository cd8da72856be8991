using UnityEngine;

public class lookToCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		Quaternion rotation = Quaternion.LookRotation(Camera.main.transform.position - transform.position);
		// Slerp clamps t to 1, so at 100 times deltaTime the object turns almost at once.
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 100);

	}
}
