/*
 * Picks the nearest listed zombie that is alive and not frozen, and makes it react to a detected
 * position. Returns whether any zombie was told.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlarmListeners : MonoBehaviour
{
	public List<ZombieSoundReaction> Listeners=new List<ZombieSoundReaction>();
	// Use this for initialization
	void Start ()
	{
		
	}
	// Update is called once per frame
	void Update ()
	{
		
	}

	public bool OnDetected(Vector3 position)
	{
		if (Listeners.Count == 0) {
			return false;
		}


		ZombieScript nearest =null;
		float nearestDistance=Mathf.Infinity;

		for (int i = 0; i < Listeners.Count; i++) {
			ZombieSoundReaction zr = Listeners [i];
			ZombieScript s = zr.GetComponent<ZombieScript> ();

			// Dead or frozen zombies are skipped. If every listener is skipped, nearest stays null
			// and the method returns false.
			if (s.isAlive && !s.isFrozen) {
				float dis = Vector3.Distance (s.transform.position, position);
				if (dis < nearestDistance) {
					nearestDistance = dis;
					nearest = s;
				}
			}
		}
		if (nearest != null) {
			nearest.GetComponent<ZombieSoundReaction>().react(position);
			return true;
		}

		return false;
	}
}
