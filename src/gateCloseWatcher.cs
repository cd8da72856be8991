/*
 * Keeps the player from walking into a closed gate. When the player enters this trigger while the
 * parent gate is shut, and the player is not a ghost and is following a nav-mesh path, the player
 * is pushed 0.8 units back along their facing and stopped.
 */
using UnityEngine;
using UnityEngine.AI;

public class gateCloseWatcher : MonoBehaviour
{
	gate gate;
	Player player;
	NavMeshAgent player_agent;
	// Use this for initialization
	void Start ()
	{
		GetPlayer ();
		gate = this.transform.parent.gameObject.GetComponent<gate> ();
	}

	void GetPlayer ()
	{
		// The player comes from the scene manager's reference. Update retries while it is missing,
		// and the agent is read only once a player exists.
		player = GameObject.Find ("SceneManager").gameObject.GetComponent<SceneManagerScript> ().player;
		if (player != null) player_agent = player.gameObject.GetComponent<NavMeshAgent> ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (player == null) {
			GetPlayer ();
		} else {
			if (gate.isOpen == false) {
			}
		}
	}

	void OnTriggerEnter (Collider other)
	{
		PreventPlayer (other);
	}

	private void PreventPlayer (Collider other)
	{
		// This matches the tag "Player", whereas the other scripts match the object name "player".
		if (gate.isOpen == false && player.isGhost == false && other.gameObject.tag == "Player" && player_agent.hasPath) {
			player.transform.position += -0.8f * player.transform.forward;
			player.StopPlayer ();
		}
	}
}
