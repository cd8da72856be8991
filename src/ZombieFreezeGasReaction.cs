/*
 * Freezes its zombie when a freeze-gas event lands close enough. Start caches the ZombieScript,
 * finds the EventsRegistry on SceneManager and subscribes. The handler treats param.float_param as
 * a radius around param.Vector3_param and calls EnterFreezeMode at most once per gas id.
 */
using UnityEngine;

public class ZombieFreezeGasReaction : MonoBehaviour {
    EventsRegistry eventsRegistry;
    float lastid;
    ZombieScript z_script;

    void Start()
    {
        z_script = GetComponent<ZombieScript>();
        eventsRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();
        eventsRegistry.FreezeGasEvent += new EventHandlerCustom(eventsRegistry_FreezeGasEvent);
    }

    void eventsRegistry_FreezeGasEvent(object sender, CustomEventHandlerParam param)
    {
        if (z_script.isAlive && Vector3.Distance(param.Vector3_param, transform.position) < param.float_param)
        {
            // A repeated id does not re-enter freeze, and lastid is only updated while the zombie
            // is alive and in range.
            if (param.id != lastid) z_script.EnterFreezeMode();
            lastid = param.id;
        }
    }
	
    // A disabled zombie leaves the registry, and joins it again when re-enabled.
    void OnDisable()
    {
        if (eventsRegistry != null)
        {
            eventsRegistry.FreezeGasEvent -= new EventHandlerCustom(eventsRegistry_FreezeGasEvent);
        }
    }

    void OnEnable()
    {
        if (eventsRegistry != null)
        {
            eventsRegistry.FreezeGasEvent += new EventHandlerCustom(eventsRegistry_FreezeGasEvent);
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
