/*
 * Keeps a diamond uncollectable until the player presses a key while inside the cage's trigger and
 * holding the matching key. The cage then plays its opening animation and sound, removes its
 * nav-mesh obstacle and makes the diamond collectable. The trigger callbacks set a waiting flag
 * and show an optional key icon. The key-press handler reads that flag, so the prompt must already
 * be up for a press to count.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class DiamondCage : MonoBehaviour {
	private void Start() {
		if (this.diamond != null) {
			this.diamond.canCollect = false;
		}
		// The player is found by the object name "player", and the trigger callbacks compare
		// against the same name.
		this.player = GameObject.Find("player").GetComponent<Player>();
		this.playerRelated = GameObject.Find("player").GetComponent<PlayerRelated>();
		this.navMeshObstacle = base.GetComponentInChildren<NavMeshObstacle>();
		this._audio = base.GetComponent<AudioSource>();
		this.animator = base.GetComponentInChildren<Animator>();
		this.eventRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();
		this.eventRegistry.KeyPressEvent += new EventHandlerCustom(this.eventRegistry_KeyPressEvent);
		this.c = base.GetComponent<Collider>();
		this.imkey = base.GetComponentInChildren<SpriteRenderer>();
		if (this.imkey != null) {
			this.imkey.enabled = false;
		}
	}

	private void eventRegistry_KeyPressEvent(object sender, CustomEventHandlerParam paral) {
		// Besides the waiting flag, this needs GetKey to return true and the cage and player
		// collider bounds to overlap, so a press made after walking away does not open the cage.
		if (this.waitForConfirmation && !this.opened && this.playerRelated.HasKey(this.KeyType) && this.player.isAlive && this.playerRelated.GetKey(this.KeyType) && this.c.bounds.Intersects(this.player.GetComponent<Collider>().bounds)) {
			this.SetConfirmation(false);
			// opened is set before the coroutine starts, so another key press during the animation
			// cannot start a second Open.
			this.opened = true;
			base.StartCoroutine(this.Open());
		}
	}

	private void OnTriggerEnter(Collider other) {
		if (!this.opened && other.gameObject.name == "player" && this.player.isAlive && this.playerRelated.HasKey(this.KeyType)) {
			this.SetConfirmation(true);
		}
	}

	private void OnTriggerExit(Collider other) {
		if (other.gameObject.name == "player") {
			this.SetConfirmation(false);
		}
	}

	/// <summary>
	/// This runs every physics step, so the prompt hides while the player is still inside once the
	/// cage opens, the player dies or the key is gone.
	/// </summary>
	private void OnTriggerStay(Collider other) {
		if (other.gameObject.name == "player") {
			if (!this.opened && this.player.isAlive && this.playerRelated.HasKey(this.KeyType)) {
				this.SetConfirmation(true);
			} else {
				this.SetConfirmation(false);
			}
		}
	}

	// The key icon is optional, so a cage without one still keeps its prompt state.
	private void SetConfirmation(bool b) {
		this.waitForConfirmation = b;
		if (this.imkey != null) {
			this.imkey.enabled = b;
		}
	}

	private IEnumerator Open() {
		this.animator.SetTrigger("open");
		yield return new WaitForSeconds(0.2f);
		this._audio.Play();
		yield return new WaitForSeconds(1f);
		// The obstacle stays in place until about 1.2 s after opening begins.
		this.navMeshObstacle.enabled = false;
		if (this.diamond != null) {
			this.diamond.canCollect = true;
		}
		yield return null;
	}

	private void Update() {
	}

	public KeyType KeyType;

	private Player player;

	private PlayerRelated playerRelated;

	private AudioSource _audio;

	private NavMeshObstacle navMeshObstacle;

	private Animator animator;

	private EventsRegistry eventRegistry;

	private Collider c;

	private SpriteRenderer imkey;

	private bool opened;

	private bool waitForConfirmation;

	public Diamond diamond;
}
