/*
 * Detonates this mine in response to another mine's explosion. It listens for the registry's
 * mine-exploded event and reacts only if this mine is triggerd, not yet exploded, not the sender,
 * within the sender's ExplosionRadius and passes the sender's RaycastHitTest against its own
 * collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//this script is used for chain reaction , one mine explodes then other mine that has this script autmaticaly explodes too!
public class LandMineMineReaction : MonoBehaviour
{
    private EventsRegistry eventsRegistry;
    private Collider _collider;
    private LandMine mineScript;
    public LayerMask raycastMask;

    void Start()
    {

        mineScript = GetComponent<LandMine>();
        _collider = GetComponent<Collider>();

        eventsRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();
        eventsRegistry.MineExplodedEvent += eventsRegistry_MineExplodedEvent;
    }

    private void eventsRegistry_MineExplodedEvent(object sender, CustomEventHandlerParam param)
    {
        LandMine mine2 = sender as LandMine;

        if (!mineScript.exploded && mineScript.triggerd && mine2.gameObject != this.gameObject)
        {
            float dist = Vector3.Distance(transform.position, mine2.transform.position);
            if (dist < mine2.ExplosionRadius && mine2.RaycastHitTest(_collider, raycastMask))
            {
                StartCoroutine(explodemetoo());//execute late
            }
        }
    }

    IEnumerator explodemetoo()
    {
        // Each detonation waits a fixed 0.3 seconds after the event that set it off, and exploded
        // is checked only when the event arrives, not again after the wait.
        yield return new WaitForSeconds(.3f);
        mineScript.Boom();
    }

    protected void OnDisable()
    {
        if (eventsRegistry != null)
        {
            eventsRegistry.MineExplodedEvent -= eventsRegistry_MineExplodedEvent;
        }
    }

    void Update()
    {

    }
}
