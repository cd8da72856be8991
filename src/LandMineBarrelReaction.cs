/*
 * Sets off this land mine when a barrel explodes within that barrel's ExplosionRadius. Start
 * caches the LandMine on the same object and subscribes to the registry's barrel-exploded event.
 * The handler ignores mines already exploded or not yet triggerd, and otherwise starts a coroutine
 * that calls Boom 0.3 seconds later, after the event dispatch has returned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LandMineBarrelReaction : MonoBehaviour
{

    private EventsRegistry eventsRegistry;
    private LandMine mineScript;

    void Start()
    {
        mineScript = GetComponent<LandMine>();

        eventsRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();
        eventsRegistry.BarrelExplodedEvent += eventsRegistry_BarrelExplodedEvent;
    }

    private void eventsRegistry_BarrelExplodedEvent(object sender, CustomEventHandlerParam param)
    {
        explBarrel barrel = sender as explBarrel;

        if(!mineScript.exploded && mineScript.triggerd)
        {
            float dist = Vector3.Distance(transform.position, barrel.transform.position);
            if (dist < barrel.ExplosionRadius)
            {
                StartCoroutine(explodemetoo());//execute late
            }
        }
    }

    IEnumerator explodemetoo()
    {
        yield return new WaitForSeconds(.3f);
        mineScript.Boom();
    }

    protected void OnDisable()
    {
        if (eventsRegistry != null)
        {
            eventsRegistry.BarrelExplodedEvent -= eventsRegistry_BarrelExplodedEvent;
        }
    }

    void Update()
    {

    }
}
