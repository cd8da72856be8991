using UnityEngine;

/// <summary>
/// Runs in the editor too, pinning the world y to the y field every frame.
/// </summary>
[ExecuteInEditMode]
public class fixyscript : MonoBehaviour {
	public float y;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 v = transform.position;
		v.y = y;
		transform.position = v;
	}
}
