/*
 * Shows a health bar by scaling two child sprites along x so they split the full width between
 * them: value is read as a percentage, so 75 gives the bar 0.75 and the mask 0.25.
 */
using UnityEngine;

public class HealthIndicator : MonoBehaviour {

	GameObject spriteHealth;
	GameObject spriteHealth_mask;
	public void setHealth (float value)
	{
		Vector3 v = spriteHealth.transform.localScale;
		v.Set (value / 100, 1, 1);
		spriteHealth.transform.localScale = v;

		Vector3 v2 = spriteHealth_mask.transform.localScale;
		v2.Set (1 - (value / 100), 1, 1);
		spriteHealth_mask.transform.localScale = v2;

	}

	void Awake () {
		spriteHealth = transform.Find ("SpriteHealth").gameObject;
		spriteHealth_mask = transform.Find ("SpriteHealthMask").gameObject;
	}
	void Update () {
		
	}
}
