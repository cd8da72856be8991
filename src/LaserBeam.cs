/*
 * A laser that casts a ray every physics step from its first child along that child's forward
 * axis, while it is on. It draws a line to the hit point and raises an alarm when the ray hits a
 * living, non-ghost player. The tick schedule switches it on and off, and Alarm can also set it.
 * On detection it first asks this object's AlarmListeners to send the nearest zombie, and raises a
 * sound event if none responds. Notifications go out at most once per three seconds.
 */
using System.Collections;
using UnityEngine;

public class LaserBeam : MonoBehaviour {
	private void Start() {
		this._meshRenderer = base.GetComponent<MeshRenderer>();
		this.line_renderer = base.GetComponent<LineRenderer>();
		this.player = GameObject.Find("player").GetComponent<Player>();
		this._audioSource = base.GetComponent<AudioSource>();
		this.eventsRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();
		if (this.eventsRegistry != null) {
			this.eventsRegistry.Tick += new EventHandlerCustom(this.eventsRegistry_Tick);
		}
	}

	private void eventsRegistry_Tick(object sender, CustomEventHandlerParam param) {
		int tick = param.Int_param;
		if ((tick == 0 && this.play_time_0) || (tick == 1 && this.play_time_1) || (tick == 2 && this.play_time_2) || (tick == 3 && this.play_time_3)) {
			if (this.on == false) {
				this.on = true;
			}
		} else if (this.on) {
			this.on = false;
		}
	}

	private void Update() {
		// Visibility is set here while the endpoints are set in FixedUpdate. When the ray hits
		// nothing, the line keeps its last endpoints.
		if (this.on && this.Active) {
			this.line_renderer.enabled = true;
		} else {
			this.line_renderer.enabled = false;
		}
	}

	private void FixedUpdate() {
		if (this.on && this.Active) {
			Vector3 position = base.transform.GetChild(0).position;
			RaycastHit hitInfo = new RaycastHit();
			// The layer mask decides what can block the beam. Only an object named "player"
			// triggers detection.
			if (Physics.Raycast(position, base.transform.GetChild(0).forward, out hitInfo, float.PositiveInfinity, this.laserLayerMask)) {
				if (hitInfo.collider.gameObject.name == "player" && this.player.isAlive && !this.player.isGhost) {
					this.OnPlayerDetected(hitInfo.point);
				}
				this.line_renderer.SetPosition(0, position);
				this.line_renderer.SetPosition(1, hitInfo.point);
			}
		}
	}

	public void OnPlayerDetected(Vector3 point) {
		if (!this._audioSource.isPlaying) {
			this._audioSource.Play();
		}
		// The lock is set whenever a notification goes out. While it holds, repeated hits only
		// keep the alarm sound playing.
		if (!this.sendeventTimeLock) {
			AlarmListeners alarmListeners = base.GetComponent<AlarmListeners>();
			if (!alarmListeners.OnDetected(point)) {
				// The sound event carries the hit point and a reach of 40.
				this.eventsRegistry.RaiseEvent_SoundEvent(this, new CustomEventHandlerParam(point) {
					float_param = this.SoundWaveDistance
				});
			}
			this.sendeventTimeLock = true;
			base.StartCoroutine(this.Reset_sendeventTimeLock());
		}
	}

	private IEnumerator Reset_sendeventTimeLock() {
		yield return new WaitForSeconds(3f);
		this.sendeventTimeLock = false;
		yield break;
	}

	private LineRenderer line_renderer;

	private float SoundWaveDistance = 40f;

	public bool play_time_0;

	public bool play_time_1;

	public bool play_time_2;

	public bool play_time_3;

	public LayerMask laserLayerMask;

	private Player player;

	private AudioSource _audioSource;

	private MeshRenderer _meshRenderer;

	private EventsRegistry eventsRegistry;

	private bool sendeventTimeLock;

	/// <summary>
	/// Public so Alarm can switch the beam. The tick handler also sets it on each tick.
	/// </summary>
	[HideInInspector]
	public bool on = true;

	private bool Active = true;

	private Vector3 laserStarOffset = new Vector3(0f, 1.86f, 0f);
}
