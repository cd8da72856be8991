/*
 * Sends the zombie nearest a sound to investigate it. Each zombie's handler finds the nearest
 * live, unfrozen zombie under the zombies object. Only that one reacts, and only if it is within
 * param.float_param of the sound and param.handled is still below 1. react then moves
 * playerTrackedPosition to the sound and sets PlayerDetected, if the zombie is roaming or
 * investigating and does not see the player.
 */
using UnityEngine;

public class ZombieSoundReaction : MonoBehaviour {
    GameObject zombies;
    EventsRegistry eventsRegistry;
    float lastid;
    ZombieScript z_script;

    void Start()
    {
        z_script = GetComponent<ZombieScript>();
        eventsRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();
        eventsRegistry.SoundEvent += new EventHandlerCustom(eventsRegistry_SoundEvent);
        zombies = GameObject.Find("zombies");

    }

    void eventsRegistry_SoundEvent(object sender, CustomEventHandlerParam param)
    {
        // An id this zombie already reacted to is skipped; lastid is stored only when it reacts.
        if (lastid != param.id)
        {
            ZombieScript scr = GetNearestZombie(param.Vector3_param);
            if (scr != null) print(scr.gameObject.name);
            float distance = Vector3.Distance(transform.position, param.Vector3_param);
            // Every handler picks the same nearest zombie, so only that zombie's own handler
            // passes the identity test.
            if (distance < param.float_param && scr != null && scr.gameObject == gameObject && param.handled < 1)
            {
                param.handled++;
                react(param.Vector3_param);
                lastid = param.id;
            }
        }
    }

    public ZombieScript GetNearestZombie(Vector3 position)
    {
        if (zombies == null) return null;

        float distance = Mathf.Infinity;
        ZombieScript z = null;
        for (int i = 0; i < zombies.transform.childCount; i++)
        {
            ZombieScript zt = zombies.transform.GetChild(i).gameObject.GetComponent<ZombieScript>();
            // Dead or frozen zombies are skipped, so a frozen zombie nearer the sound does not
            // block the next nearest one.
            if (!zt.isAlive || zt.isFrozen) continue;
            float t = Vector3.Distance(zt.transform.position, position);
            if (t < distance)
            {
                z = zt;
                distance = t;
            }
        }

        return z;
    }

	public bool react(Vector3 param)
    {
        if (z_script == null) return false;
        // A zombie that currently sees the player ignores sounds.
        if (z_script.GetSightCheck() != 0) return false;

        // In other states, such as ChasePlayer, the sound changes nothing and react returns false.
        if (z_script.fsm.GetCurrentAnimatorStateInfo(0).IsName("Roaming"))
        {
            z_script.playerTrackedPosition = param;
            z_script.fsm.SetBool("PlayerDetected", true);
            return true;
        }
        else if (z_script.fsm.GetCurrentAnimatorStateInfo(0).IsName("Investigate"))
        {
            z_script.playerTrackedPosition = param;
            z_script.fsm.SetBool("PlayerDetected", true);
            return true;
        }
        return false;
    }

    void OnDisable()
    {
        if (eventsRegistry != null)
        {
            eventsRegistry.SoundEvent -= new EventHandlerCustom(eventsRegistry_SoundEvent);
        }
    }

    // Subscribes again when re-enabled; the first subscription is in Start.
    void OnEnable()
    {
        if (eventsRegistry != null)
        {
            eventsRegistry.SoundEvent += new EventHandlerCustom(eventsRegistry_SoundEvent);
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
