/*
 * Sprays freezing gas on the scene's tick schedule with the same per-tick flags as the flame
 * sprayer, but without sound. Instead of damaging the player in its trigger, it puts them in
 * freeze mode. The freeze follows a gas front: it starts once spraying has lasted longer than the
 * front's travel time to the player, and it lingers for that same time after spraying stops.
 * Leaving the trigger thaws the player.
 */
using UnityEngine;

public class FreezeGasSprayer : MonoBehaviour {
	public bool IsSpraying {
		get {
			return this.isSpraying;
		}
	}

	private void Start() {
		if (this.player == null) {
			this.player = GameObject.Find("player").GetComponent<Player>();
		}
		this.p = base.GetComponentInChildren<ParticleSystem>();
		this.eventsRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();
		if (this.eventsRegistry != null) {
			this.eventsRegistry.Tick += new EventHandlerCustom(this.FreezeGasSprayer_Tick);
		}
	}

	private void FreezeGasSprayer_Tick(object sender, CustomEventHandlerParam param) {
		int tick = param.Int_param;
		// Ticks outside 0 to 3 match no flag and stop the spray.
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
			this.eventsRegistry.Tick -= new EventHandlerCustom(this.FreezeGasSprayer_Tick);
		}
	}

	private void Update() {
		if (this.player == null) {
			this.player = GameObject.Find("player").GetComponent<Player>();
		}
		this.timevar += Time.deltaTime;
	}

	private void OnTriggerExit(Collider other) {
		// Thaws only a frozen player, so walking out of an idle sprayer changes nothing.
		if (other.gameObject.name == "player" && this.player.inFreezeMode()) {
			this.player.FreezeMode(false);
		}
	}

	private void OnTriggerStay(Collider other) {
		if (other.gameObject.name == "player") {
			float frontTime = 0.5f;
			if (base.transform.childCount > 0) {
				// The front travels at 5 units per second here. A player 4 units from the first
				// child is frozen after 0.8 s of spraying and stays frozen until 0.8 s after the
				// spray stops.
				frontTime = Vector3.Distance(base.transform.GetChild(0).position, this.player.transform.position) / 5f;
			}
			if (this.player != null && this.player.isAlive && !this.player.isGhost) {
				// The second clause works because Spray(false) also resets timevar, so the gas
				// keeps freezing for a moment after it is shut off.
				if ((this.isSpraying && this.timevar > frontTime) || (!this.isSpraying && this.timevar < frontTime)) {
					if (!this.player.inFreezeMode()) {
						this.player.FreezeMode(true);
					}
				}
			}
			// The opposite window thaws the player; timevar equal to frontTime matches neither branch
			// and keeps the current state.
			if (this.player != null && ((this.isSpraying && this.timevar < frontTime) || (!this.isSpraying && this.timevar > frontTime)) && this.player.inFreezeMode()) {
				this.player.FreezeMode(false);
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

	private float timevar;

	private bool isSpraying;
}
