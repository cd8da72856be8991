/*
 * A thrown gas canister. Throw pushes it toward a target. Once it has nearly stopped, it plays its
 * effect and sound. After one more second it raises the freeze-gas event from where it lies, ten
 * times at half-second intervals, and then destroys itself.
 */
using System.Collections;
using UnityEngine;

public class FreezeGas : MonoBehaviour {
	private void Awake() {
		this.rb = base.GetComponent<Rigidbody>();
		this.eventsRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();
		this.audioSource = base.GetComponent<AudioSource>();
		this.p = base.transform.Find("GasEffect").GetComponent<ParticleSystem>();
	}

	internal void Throw(Vector3 from, Vector3 to) {
		// The impulse is twice the throw distance, clamped to 10 to 40. A 3-unit throw gets 10, a
		// 12-unit throw gets 24 and a 30-unit throw gets 40.
		this.rb.AddForce((to - from).normalized * Mathf.Clamp(2f * Vector3.Distance(from, to), 10f, 40f), ForceMode.Impulse);
		base.StartCoroutine(this.Thrown());
	}

	private IEnumerator Thrown() {
		// The short wait lets the impulse take effect before the speed check, which could
		// otherwise pass at once.
		yield return new WaitForSeconds(0.1f);
		while (this.rb.velocity.magnitude > 2f) {
			yield return null;
		}
		this.p.Play();
		this.audioSource.Play();
		yield return new WaitForSeconds(1f);
		CustomEventHandlerParam param = new CustomEventHandlerParam {
			Vector3_param = this.transform.position,
			float_param = this.GasDistance,
			handled = 0
		};
		for (int i = 0; i < 10; i++) {
			// The position is refreshed before every raise because the canister may still drift.
			// The same param object is reused each time.
			param.Vector3_param = this.transform.position;
			this.raiseevent(param);
			yield return new WaitForSeconds(0.5f);
		}
		Object.Destroy(base.gameObject);
		yield break;
	}

	private void raiseevent(CustomEventHandlerParam param) {
		this.eventsRegistry.RaiseEvent_FreezeGasEvent(this, param);
	}

	private void Update() {
	}

	private Rigidbody rb;

	private ParticleSystem p;

	private AudioSource audioSource;

	private EventsRegistry eventsRegistry;

	public float GasDistance = 15f;
}
