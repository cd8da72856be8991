/*
 * Switches up to three child laser beams on and off by stepping through a list of vectors, one
 * step every pattern_stepTime seconds. Each vector's x, y and z decide whether the first, second
 * and third child beam is on.
 */
using UnityEngine;

public class Alarm : MonoBehaviour
{
	LaserBeam child0;
	LaserBeam child1;
	LaserBeam child2;
	public Vector3[] pattern = { new Vector3 (1f, 0f, 0f), new Vector3 (0f, 1f, 0f), new Vector3 (0f, 0f, 1f) };
	public float pattern_stepTime = 1f;
	int pattern_index;
	float timevar;

	protected virtual void Start ()
	{
		if (transform.childCount > 0) {
			child0 = transform.GetChild (0).gameObject.GetComponent<LaserBeam> ();
		}
		if (transform.childCount > 1) {
			child1 = transform.GetChild (1).gameObject.GetComponent<LaserBeam> ();
		}
		if (transform.childCount > 2) {
			child2 = transform.GetChild (2).gameObject.GetComponent<LaserBeam> ();
		}
	}

	protected virtual void Update ()
	{
		timevar += Time.deltaTime;
		if (timevar > pattern_stepTime) {
			pattern_index++;
			// The index is advanced before it is played, so with three entries the steps go 1, 2,
			// 0, 1 and entry 0 is applied only on the third step.
			if (pattern_index == pattern.Length) {
				pattern_index = 0;
			}
			PlayPattern (pattern_index);
			timevar = 0f;
		}
	}

	void PlayPattern (int index)
	{
		Vector3 vector = this.pattern [index];
		if (child0 != null) {
			// Any non-zero component switches the beam on, so 0.5 counts the same as 1.
			child0.on = (vector.x != 0f);
		}
		if (child1 != null) {
			child1.on = (vector.y != 0f);
		}
		if (child2 != null) {
			child2.on = (vector.z != 0f);
		}
	}

	public virtual void PlayerDetected (Vector3 point)
	{
	}
}
