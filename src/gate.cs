/*
 * A two-door gate that opens for a living, unfrozen zombie in its trigger, or for the player who
 * holds the matching key and presses a key while the prompt is shown. It closes itself after five
 * seconds with nothing holding it open. While it is open, living zombies in the trigger reset the
 * close timer every physics step. The living player also resets it, but only if the player opened
 * the gate. Opening disables the child gateCloseWatcher and closing enables it again.
 */
using UnityEngine;
using UnityEngine.AI;

public class gate : MonoBehaviour {
	private void Start() {
		this.gatedoor1 = base.gameObject.transform.Find("gatedoor1").gameObject;
		this.gatedoor2 = base.gameObject.transform.Find("gatedoor2").gameObject;
		this.audioSource = base.GetComponent<AudioSource>();
		this.closeWatcher = base.GetComponentInChildren<gateCloseWatcher>();
		this.player = GameObject.Find("player").GetComponent<Player>();
		this.c = base.GetComponent<Collider>();
		this.playerRelated = GameObject.Find("player").GetComponent<PlayerRelated>();
		this.eventRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();
		this.eventRegistry.KeyPressEvent += new EventHandlerCustom(this.eventRegistry_KeyPressEvent);
		this.imkey = base.GetComponentInChildren<SpriteRenderer>();
		// SetConfirmation uses the icon directly, so this gate needs a SpriteRenderer among its
		// children.
		this.SetConfirmation(false);
	}

	private void eventRegistry_KeyPressEvent(object sender, CustomEventHandlerParam paral) {
		// The overlapping-bounds check stops a key press made after leaving the trigger from
		// opening the gate.
		if (this.waitForConfirmation && !this.isOpen && this.playerRelated.HasKey(this.KeyType) && this.player.isAlive && this.playerRelated.GetKey(this.KeyType) && this.c.bounds.Intersects(this.player.GetComponent<Collider>().bounds)) {
			this.SetConfirmation(false);
			this.timevar = 0f;
			// Marks the player as the opener, so the player's presence also keeps the gate open.
			this.playerOpener = true;
			this.closeWatcher.enabled = false;
			this.audioSource.Play();
			this.isOpen = true;
			this.gatedoor1.GetComponent<Animator>().SetBool("doorOpen", true);
			this.gatedoor2.GetComponent<Animator>().SetBool("doorOpen", true);
		}
	}

	private void SetConfirmation(bool b) {
		this.waitForConfirmation = b;
		this.imkey.enabled = b;
	}

	private void Update() {
		if (this.isOpen) {
			this.timevar += Time.deltaTime;
			// With timeToClose at 5, a gate that nobody is holding closes about 5 s after the last
			// reset.
			if (this.timevar > this.timeToClose) {
				this.timevar = 0f;
				this.AutoCloseGate();
			}
		}
	}

	private void open(Collider other) {
		// This is called from both enter and stay. A zombie that was frozen when it entered can
		// still open the gate later if it thaws while inside.
		if (!this.isOpen && other.gameObject.tag == "Zombie") {
			ZombieScript zombie = other.gameObject.GetComponent<ZombieScript>();
			if (zombie.isAlive && !zombie.isFrozen) {
				this.SetConfirmation(false);
				this.timevar = 0f;
				this.playerOpener = false;
				this.closeWatcher.enabled = false;
				this.audioSource.Play();
				this.isOpen = true;
				this.gatedoor1.GetComponent<Animator>().SetBool("doorOpen", true);
				this.gatedoor2.GetComponent<Animator>().SetBool("doorOpen", true);
			}
		}
	}

	private void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Zombie") {
			this.open(other);
		}
	}

	private void OnTriggerExit(Collider other) {
		if (other.gameObject.name == "player") {
			this.SetConfirmation(false);
		}
	}

	private void OnTriggerStay(Collider other) {
		if (!this.isOpen && other.gameObject.tag == "Zombie") {
			this.open(other);
		}
		// Any living zombie holds the gate open, frozen or not.
		if (this.isOpen && other.gameObject.tag == "Zombie" && other.gameObject.GetComponent<ZombieScript>().isAlive) {
			this.timevar = 0f;
		}
		// A player who only walks through a zombie-opened gate does not hold it open.
		if (this.isOpen && other.gameObject.name == "player" && this.player.isAlive && this.playerOpener) {
			this.timevar = 0f;
		}
		if (other.gameObject.name == "player") {
			// The prompt shows only while the gate is shut.
			if (!this.isOpen && this.player.isAlive && this.playerRelated.HasKey(this.KeyType)) {
				this.SetConfirmation(true);
			} else {
				this.SetConfirmation(false);
			}
		}
	}

	private void AutoCloseGate() {
		this.audioSource.Play();
		this.gatedoor1.GetComponent<Animator>().SetBool("doorOpen", false);
		this.gatedoor2.GetComponent<Animator>().SetBool("doorOpen", false);
		this.isOpen = false;
		// Closing clears the opener flag, so the next opening decides again who holds the gate.
		this.closeWatcher.enabled = true;
		this.playerOpener = false;
	}

	public KeyType KeyType;

	private GameObject gatedoor1;

	private GameObject gatedoor2;

	[HideInInspector]
	public bool isOpen;

	private NavMeshObstacle obstacle;

	private AudioSource audioSource;

	private Player player;

	private PlayerRelated playerRelated;

	private gateCloseWatcher closeWatcher;

	private Collider c;

	private EventsRegistry eventRegistry;

	private SpriteRenderer imkey;

	private float timevar;

	private bool playerOpener;

	private bool waitForConfirmation;

	private float timeToClose = 5f;
}
