/*
 * Turns a flame jet on and off from the scene's tick event and damages the player standing in its
 * trigger once the flame has had time to reach them. Each tick number from 0 to 3 has a flag: the
 * sprayer runs during ticks whose flag is set and stops on the others. Spray resets timevar, and
 * Update counts it up, so the damage depends on how long the flame has been running.
 */
using UnityEngine;

public class FlameSprayer : MonoBehaviour {
	public bool IsSpraying {
		get {
			return this.isSpraying;
		}
	}

	private void Start() {
		this._audio = base.GetComponent<AudioSource>();
		// A player assigned in advance is kept. Update retries the lookup while the reference is
		// missing.
		if (this.player == null) {
			this.player = GameObject.Find("player").GetComponent<Player>();
		}
		this.p = base.GetComponentInChildren<ParticleSystem>();
		this.eventsRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();
		if (this.eventsRegistry != null) {
			this.eventsRegistry.Tick += new EventHandlerCustom(this.FlameSprayer_Tick);
		}
	}

	private void FlameSprayer_Tick(object sender, CustomEventHandlerParam param) {
		int tick = param.Int_param;
		// Ticks outside 0 to 3 match no flag, so they switch the sprayer off.
		if ((tick == 0 && this.play_time_0) || (tick == 1 && this.play_time_1) || (tick == 2 && this.play_time_2) || (tick == 3 && this.play_time_3)) {
			if (!this.IsSpraying) {
				this.Spray(true);
			}
		} else if (this.IsSpraying) {
			this.Spray(false);
		}
	}

	private void playSmoke() {
		if (this.p != null) {
			this.p.Play();
		}
	}

	private void stopSmoke() {
		if (this.p != null) {
			this.p.Stop();
		}
	}

	public void Spray(bool b) {
		if (b && !this.isSpraying) {
			this._audio.Play();
			this.playSmoke();
			this.isSpraying = true;
			this.timevar = 0f;
		}
		if (!b && this.isSpraying) {
			this.stopSmoke();
			this.isSpraying = false;
			this.timevar = 0f;
		}
	}

	private void OnDisable() {
		if (this.eventsRegistry != null) {
			// Unsubscribes so the disabled sprayer no longer reacts to ticks.
			this.eventsRegistry.Tick -= new EventHandlerCustom(this.FlameSprayer_Tick);
		}
	}

	private void Update() {
		if (this.player == null) {
			this.player = GameObject.Find("player").GetComponent<Player>();
		}
		this.timevar += Time.deltaTime;
	}

	private void OnTriggerStay(Collider other) {
		if (other.gameObject.name == "player") {
			float frontTime = 0.5f;
			if (base.transform.childCount > 0) {
				// The delay grows with the player's distance from the first child, at 10 units per
				// second. A player 5 units away is hit only after 0.5 s of spraying.
				frontTime = Vector3.Distance(base.transform.GetChild(0).position, this.player.transform.position) / 10f;
			}
			if (this.player != null && this.player.isAlive && !this.player.isGhost && this.isSpraying && this.timevar > frontTime) {
				// Damage is scaled by frame time, so it amounts to 1000 per second of contact.
				this.player.AddDamage(1000f * Time.deltaTime);
			}
		}
	}

	private ParticleSystem p;

	public bool play_time_0;

	public bool play_time_1;

	public bool play_time_2;

	public bool play_time_3;

	private EventsRegistry eventsRegistry;

	private Player player;

	private AudioSource _audio;

	private float timevar;

	private bool isSpraying;
}
