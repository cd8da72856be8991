using UnityEngine;

/// <summary>
/// Carries only RotationAngle, 150 by default; Start and Update do nothing.
/// </summary>
public class RoamingPoint : MonoBehaviour {

	public float RotationAngle = 150f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
