/*
 * An explosive barrel. Boom marks it exploded and raises the barrel-exploded event at its
 * position. It then plays the explosion effect, hides the barrel mesh, plays the sound at full
 * volume and destroys the object after 1.8 s.
 */
using UnityEngine;
using System.Collections;

public class explBarrel : MonoBehaviour
{
	ParticleSystem p;
	EventsRegistry eventsRegistry;
	[HideInInspector]
	public float ExplosionRadius
	{
		get
		{
			return 15f;
		}
	}
	[HideInInspector]
	public bool exploded;
	AudioSource _audio;
	// Use this for initialization
	void Start ()
	{
		eventsRegistry = GameObject.Find ("SceneManager").GetComponent<EventsRegistry> ();
		_audio = GetComponent<AudioSource> ();
		p = transform.Find ("explosion").gameObject.GetComponent<ParticleSystem> ();
	}
	internal void Boom ()
	{
		// The flag is set before the event is raised, so handlers reacting to this explosion
		// cannot make it explode a second time.
		if (exploded == false) {
			exploded = true;
			eventsRegistry.RaiseEvent_BarrelExplodedEvent (this, new CustomEventHandlerParam (this.transform.position));
			StartCoroutine (Explode ());
		}
	}

	IEnumerator Explode ()
	{
		p.Play ();
		transform.Find ("barrel").gameObject.GetComponent<MeshRenderer> ().enabled = false;
		_audio.volume = 1f;
		_audio.Play ();
		yield return new WaitForSeconds (1.8f);
		Destroy (this.gameObject);
		yield return null;
	}


	// Update is called once per frame
	void Update ()
	{
		// Draws a green ray in the Scene view, one explosion radius long, behind the barrel.
		Debug.DrawRay (this.transform.position + new Vector3 (0, 0.1f, 0), transform.forward.normalized * -1 * ExplosionRadius,Color.green);
	}
}
