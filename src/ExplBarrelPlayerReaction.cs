/*
 * Damages the player when a barrel explodes nearby: Start caches the Player on the same object,
 * finds the registry on the SceneManager object and subscribes to its barrel-exploded event. The
 * handler measures the distance to the barrel that raised the event and, if it is inside that
 * barrel's ExplosionRadius and the player is alive, applies fixed damage. If that damage kills the
 * player, every Rigidbody in the hierarchy gets an explosion push from the barrel's position.
 */
using UnityEngine;

public class ExplBarrelPlayerReaction : MonoBehaviour
{

    private EventsRegistry eventsRegistry;
    private Player playerScript;
    /// <summary>
    /// Flat damage per barrel hit, whatever the distance inside the radius.
    /// </summary>
    private int explosionDamage = 200;

    void Start()
    {
        playerScript = GetComponent<Player>();

        eventsRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();
        eventsRegistry.BarrelExplodedEvent += eventsRegistry_BarrelExplodedEvent;
    }

    private void eventsRegistry_BarrelExplodedEvent(object sender, CustomEventHandlerParam param)
    {
        explBarrel barrel = sender as explBarrel;

        float dist = Vector3.Distance(transform.position, barrel.transform.position);
        if (dist < barrel.ExplosionRadius && playerScript.isAlive)
        {
            AddDamage(barrel.transform.position, explosionDamage);
        }
    }

    private void AddDamage(Vector3 explosionPosition, int damage)
    {
        playerScript.AddDamage(damage);

        if (!playerScript.isAlive)
        {
            Rigidbody[] r = gameObject.GetComponentsInChildren<Rigidbody>();
            foreach (Rigidbody _r in r)
            {
                _r.AddExplosionForce(100f, explosionPosition, 20);
            }
        }
    }


    protected void OnDisable()
    {
        if (eventsRegistry != null)
        {
            eventsRegistry.BarrelExplodedEvent -= eventsRegistry_BarrelExplodedEvent;
        }
    }

    // Subscribes again when re-enabled; the first subscription is in Start.
    protected void OnEnable()
    {
        if (eventsRegistry != null)
        {
            eventsRegistry.BarrelExplodedEvent += eventsRegistry_BarrelExplodedEvent;
        }
    }

    void Update()
    {

    }
}
