/*
 * Makes a barrel explode 0.2 s after a nearby land mine goes off. This happens only if the barrel
 * has not exploded yet, lies within the mine's explosion radius, and the mine's hit test against
 * the barrel's collider succeeds with this mask.
 */
using UnityEngine;
using System.Collections;

public class exBarrelMineReaction : MonoBehaviour {
	public LayerMask raycastMask;
	EventsRegistry eventsRegistry;
	Collider barrelCollider;
	explBarrel exbarrelScript;
	// Use this for initialization
	void Start () {
		exbarrelScript = this.GetComponent<explBarrel> ();
		barrelCollider = this.GetComponent<Collider> ();
		eventsRegistry = GameObject.Find ("SceneManager").GetComponent<EventsRegistry> ();
		eventsRegistry.MineExplodedEvent += new EventHandlerCustom (eventsRegistry_MineExplodedEvent);
	}

	void eventsRegistry_MineExplodedEvent (object sender, CustomEventHandlerParam param)
	{
		LandMine mine = sender as LandMine;
		if (exbarrelScript.exploded == false)
			if (Vector3.Distance (this.transform.position, mine.transform.position) < mine.ExplosionRadius) {
				if (mine.RaycastHitTest (barrelCollider,raycastMask)) {
					this.StartCoroutine (explodemetoo ());
				}
			}
	}

	IEnumerator explodemetoo ()
	{
		// Boom ignores repeat calls, so several mines catching the same barrel make it explode
		// only once.
		yield return new WaitForSeconds (0.2f);
		exbarrelScript.Boom ();
	}

	protected void OnDisable ()
	{
		// Unsubscribes so a disabled or destroyed barrel no longer reacts to mines.
		eventsRegistry.MineExplodedEvent -= new EventHandlerCustom (eventsRegistry_MineExplodedEvent);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
