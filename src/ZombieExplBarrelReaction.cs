/*
 * Applies barrel explosion damage. Start finds EventsRegistry on "SceneManager" and subscribes to
 * BarrelExplodedEvent. An explosion within the barrel's ExplosionRadius of a living zombie
 * triggers hit animations and 200 damage. If that kills the zombie, every child Rigidbody is
 * pushed away from the blast.
 */
using UnityEngine;


public class ZombieExplBarrelReaction : MonoBehaviour
{

    private EventsRegistry eventsRegistry;

    private ZombieScript z_script;

    private int explosionDamage = 200;

    // Use this for initialization
    void Start()
    {
        z_script = this.GetComponent<ZombieScript>();

        eventsRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();
        // OnEnable runs before Start, while eventsRegistry is still null, so the first
        // subscription happens only here.
        eventsRegistry.BarrelExplodedEvent += eventsRegistry_BarrelExplodedEvent;
    }





    private void eventsRegistry_BarrelExplodedEvent(object sender, CustomEventHandlerParam param)
    {

        // The sender is taken to be the exploding explBarrel; its position and ExplosionRadius
        // decide the hit.
        explBarrel e = sender as explBarrel;

        float d = Vector3.Distance(this.transform.position, e.transform.position);

        if (d < e.ExplosionRadius && z_script.isAlive)
        {
            AddDamage(e.transform.position,explosionDamage);
        }


    }


    private void AddDamage(Vector3 explosionPosition,int damage)
    {
        // The L_takeDamage reaction plays only while layer 0 is in walk, while H_takeDamage is
        // always set.
        if (z_script.animator.GetCurrentAnimatorStateInfo(0).IsName("walk"))
        {
            z_script.animator.SetTrigger("L_takeDamage");
        }

        z_script.animator.SetTrigger("H_takeDamage");

        z_script.AddDamage(damage);


        if (!z_script.isAlive)
        {
            Rigidbody[] rigids = this.gameObject.GetComponentsInChildren<Rigidbody>();

            foreach (Rigidbody r in rigids)
            {
                // Once the zombie is dead, a force of 100 with radius 20, centred on the blast, is
                // applied to each child Rigidbody.
                r.AddExplosionForce(100f, explosionPosition, 20f);

            }
        }
    }


    /// <summary>
    /// Unsubscribing here stops the registry from calling into a disabled zombie. OnEnable
    /// subscribes again if the zombie is enabled again.
    /// </summary>
    protected void OnDisable()
    {
        if (eventsRegistry != null)
        {
            eventsRegistry.BarrelExplodedEvent -= eventsRegistry_BarrelExplodedEvent;
        }
    }

    /// <summary>
    /// Subscribes again after a re-enable. The null check skips the first enable, which comes
    /// before Start has found the registry.
    /// </summary>
    protected void OnEnable()
    {
        if (eventsRegistry != null)
        {
            eventsRegistry.BarrelExplodedEvent += eventsRegistry_BarrelExplodedEvent;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

}
