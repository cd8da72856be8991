/*
 * Applies land mine blasts to its zombie. Start caches the ZombieScript and collider and
 * subscribes to MineExplodedEvent. The handler reads the mine from the sender and damages the
 * zombie only when it is alive, within the mine's ExplosionRadius, and passes the mine's
 * RaycastHitTest against raycastMask. AddDamage plays the hit trigger, forwards the damage, and
 * after a kill pushes the body's rigidbodies away from the blast.
 */
using UnityEngine;

public class ZombieLandMineReaction : MonoBehaviour {

    /// <summary>
    /// Example: at ZombiePower 1 and full health 100, one blast removes 100 and kills.
    /// </summary>
    int ExplosionDamage = 100;
    public LayerMask raycastMask;
    EventsRegistry eventsRegistry;
    Collider z_Collider;
    ZombieScript z_script;

    protected void Start()
    {
        z_script = GetComponent<ZombieScript>();
        z_Collider = GetComponent<Collider>();
        eventsRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();
        eventsRegistry.MineExplodedEvent += new EventHandlerCustom(eventsRegistry_MineExplodedEvent);
    }

    void eventsRegistry_MineExplodedEvent(object sender, CustomEventHandlerParam param)
    {
        // The sender is expected to be a LandMine, since its position, radius and hit test are
        // read directly.
        LandMine landMine = sender as LandMine;
        float distance = Vector3.Distance(transform.position, landMine.transform.position);
        if (z_script.isAlive && distance <= landMine.ExplosionRadius && landMine.RaycastHitTest(z_Collider, raycastMask))
        {
            AddDamage(landMine.transform.position, ExplosionDamage);
        }
    }

    void AddDamage(Vector3 explosionPosition, int damage)
    {
        z_script.animator.SetTrigger("H_takeDamage");
        z_script.AddDamage(damage);
        if (!z_script.isAlive)
        {
            Rigidbody[] ts = gameObject.GetComponentsInChildren<Rigidbody>();
            foreach (var t in ts)
            {
                // Force 100 within radius 20 is applied only after death, when KillZombie has made
                // the ragdoll bodies non-kinematic.
                t.AddExplosionForce(100, explosionPosition, 20);
            }
        }
    }

    protected void OnDisable()
    {
        if (eventsRegistry != null)
        {
            eventsRegistry.MineExplodedEvent -= new EventHandlerCustom(eventsRegistry_MineExplodedEvent);
        }
    }

    // Subscribes again when re-enabled; the first subscription is in Start.
    protected void OnEnable()
    {
        if (eventsRegistry != null)
        {
            eventsRegistry.MineExplodedEvent += new EventHandlerCustom(eventsRegistry_MineExplodedEvent);
        }
    }

    void Update()
    {
	
	}
}
