/*
 * Handles one of the two teleport points kept as children of the ParentTeleports object. When the
 * living, unfrozen player enters this trigger while exactly two points exist, a coroutine moves
 * the player to the other point. It raises PlayerTeleportedEvent with the destination, waits a
 * frame plus 0.2 seconds, moves the transform, warps the NavMesh agent, plays a sound and resets
 * the path renderer. The destination is marked justTeleported, so arriving inside its trigger does
 * not send the player back; leaving that trigger clears the mark.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TeleportPoint : MonoBehaviour {

    private GameObject parentteleports;

    private Player player;

    private AudioSource _audio;
    private EventsRegistry eventsRegistry;
    [HideInInspector]
    public bool justTeleported = false;
    /// <summary>
    /// True while this point's coroutine runs, so repeated trigger entries can't start a second
    /// one.
    /// </summary>
    private bool teleporting = false;

    // Use this for initialization
    void Start () {
        eventsRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();
        _audio = GetComponent<AudioSource>();
        parentteleports = GameObject.Find("ParentTeleports");
        player = GameObject.Find("player").GetComponent<Player>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    
   
    private void OnTriggerEnter(Collider other)
    {
        if (!justTeleported 
            && !teleporting
            &&other.gameObject==player.gameObject 
            &&player.isAlive
            &&!player.Freeze
            && parentteleports != null&&parentteleports.transform.childCount==2)
        {
            StartCoroutine(TeleportToOtherPoint());
        }
    }

    IEnumerator TeleportToOtherPoint()
    {
        teleporting = true;
        GameObject ch0 = parentteleports.transform.GetChild(0).gameObject;
        GameObject ch1 = parentteleports.transform.GetChild(1).gameObject;
        GameObject otherPoint;
        if (ch0 != this.gameObject)
        {
            otherPoint = ch0;
        }
        else
        {
            otherPoint = ch1;
        }
        yield return null;
        TeleportPoint otherTP = otherPoint.GetComponent<TeleportPoint>();
        // Aliveness and freeze are checked again after the frame wait.
        if (otherTP != null && player.isAlive && !player.Freeze)
        {
            otherTP.justTeleported = true;
            // Stays true for the whole move and is cleared at the end, or by OnDisable if this
            // point goes away first.
            player.teleporting = true;
            eventsRegistry.RaiseEvent_PlayerTeleportedEvent(player, new CustomEventHandlerParam() { Vector3_param = otherTP.transform.position });
            yield return null;
            yield return new WaitForSeconds(0.2f);
            player.transform.position = otherTP.transform.position;
            // Warp moves the NavMesh agent itself; setting the transform alone does not move the
            // agent.
            player.nav_agent.Warp(otherTP.transform.position);
            _audio.Play();
            yield return null;
            player.ResetDestinationPathRenderer();
            yield return null;
            player.teleporting = false;
        }
        teleporting = false;
    }

    // A pair destroyed during a teleport stops the coroutine, so the player is released here.
    private void OnDisable()
    {
        if (teleporting) player.teleporting = false;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == player.gameObject)
        {
            justTeleported = false;
        }
    }
}
