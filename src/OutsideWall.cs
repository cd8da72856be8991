/*
 * Sizes and places four wall objects into a square enclosure around the origin when Start runs, in
 * the editor as well as in play. With width 145 and height 8, the walls sit at ±72.5 on x or z
 * with centres at y 4, and wall1 and wall3 are one unit longer, 146.
 */
using UnityEngine;
[ExecuteInEditMode]
public class OutsideWall : MonoBehaviour {

	public GameObject wall1;
	public GameObject wall2;
	public GameObject wall3;
	public GameObject wall4;

	public float width = 145f;
	public float height = 8f;

	// Use this for initialization
	void Start () {
		SetScale(wall1,1,height, width + 1);
		SetScale(wall2,1,height, width);
		SetScale(wall3,1,height, width + 1);
		SetScale(wall4,1,height, width);

		wall1.transform.position = new Vector3 ( 0, height / 2, width / 2);
		wall2.transform.position = new Vector3 ( -width / 2, height / 2, 0);
		wall4.transform.position = new Vector3 ( width / 2, height / 2, 0);
		wall3.transform.position = new Vector3 ( 0, height / 2, -width / 2);

	}

	void SetScale (GameObject o , float x , float y , float z) {
		
		Vector3 v = o.transform.localScale;
		v.Set (x, y, z);
		o.transform.localScale = v;
		
	}
	// Update is called once per frame
	void Update () {
		
	}
}
