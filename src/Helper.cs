using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Helper : MonoBehaviour {
	/// <summary>
	/// Signed angle in degrees, from -180 to 180. The sign comes from the y of the cross product,
	/// so it turns about the y axis.
	/// </summary>
	public static float GetAngle( Vector3 vectorA, Vector3 vectorB ) {
		
		float angle = Vector3.Angle( vectorA, vectorB ); //Finds an angle not clockwise
		float sign = Mathf.Sign( Vector3.Cross( vectorA, vectorB ).y ); //Find if the angle is clockwise


		// Mathf.Sign gives 1 for 0, so parallel vectors get a positive angle.
		if ( sign < 0 ) 
		{
			angle = -angle;
		}

		return angle;

	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
public static class IListExtensions {

	/// <summary>
	/// Fisher-Yates: Range excludes its upper bound, so r runs from i to count - 1. Lists of 0 or 1
	/// items stay unchanged.
	/// </summary>
	public static void Shuffle<T>(this IList<T> ts) {
		var count = ts.Count;
		var last = count - 1;
		for (var i = 0; i < last ; ++i) {
			var r = UnityEngine.Random.Range(i, count);
			var tmp = ts[i];
			ts[i] = ts[r];
			ts[r] = tmp;
		}
	}

	public static bool Contain<T>(this IList<T> ts , T val) {
		var count = ts.Count;
		for (var i = 0; i < count ; ++i) {
			// A null element throws here, since Equals is called on it.
			if(ts[i].Equals(val))
				return true;
		}
		return false;
	}

}
