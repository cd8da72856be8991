/*
 * Damages the player when a land mine explodes: Start caches the Player and its Collider and
 * subscribes to the registry's mine-exploded event. The handler applies fixed damage only if the
 * player is alive, not a ghost, within the mine's ExplosionRadius and passes the mine's
 * RaycastHitTest against the player collider using raycastMask. A killing hit pushes every
 * Rigidbody in the hierarchy away from the mine.
 */
using UnityEngine;

public class LandMinePlayerReaction : MonoBehaviour
{
    public LayerMask raycastMask;
    private EventsRegistry eventsRegistry;
    private Collider playerCollider;
    private Player playerScript;
    /// <summary>
    /// Half of the 200 used for barrels.
    /// </summary>
    private int explosionDamage = 100;

    void Start()
    {
        playerScript = GetComponent<Player>();
        playerCollider = GetComponent<Collider>();

        eventsRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();
        eventsRegistry.MineExplodedEvent += eventsRegistry_MineExplodedEvent;
    }

    private void eventsRegistry_MineExplodedEvent(object sender, CustomEventHandlerParam param)
    {
        LandMine landMine = sender as LandMine;

        float dist = Vector3.Distance(transform.position, landMine.transform.position);
        if (playerScript.isAlive && !playerScript.isGhost && dist < landMine.ExplosionRadius && landMine.RaycastHitTest(playerCollider, raycastMask))
        {
            AddDamage(landMine.transform.position, explosionDamage);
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
                // Force 300 with radius 20, three times the barrel push; bodies farther than 20
                // units from the mine get no force.
                _r.AddExplosionForce(300f, explosionPosition, 20);
            }
        }
    }


    protected void OnDisable()
    {
        if (eventsRegistry != null)
        {
            eventsRegistry.MineExplodedEvent -= eventsRegistry_MineExplodedEvent;
        }
    }

    // Subscribes again when re-enabled; the first subscription is in Start.
    protected void OnEnable()
    {
        if (eventsRegistry != null)
        {
            eventsRegistry.MineExplodedEvent += eventsRegistry_MineExplodedEvent;
        }
    }

    void Update()
    {

    }
}
