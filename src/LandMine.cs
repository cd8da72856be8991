/*
 * A mine that arms three seconds after Start, switching to the second audio clip, and then blows
 * up when a collider on layer 9 or 10 enters its trigger, unless it is the ghost-state player.
 * Boom raises the mine-exploded event once and runs Explode, which plays the effects and destroys
 * the mine. RaycastHitTest is a separate line-of-sight check.
 */
using System.Collections;
using UnityEngine;

public class LandMine : MonoBehaviour
{
    private AudioSource _audio;
    public AudioClip[] audioClips = new AudioClip[2];
    ParticleSystem p;
    [HideInInspector]
    public bool exploded;
    [HideInInspector]
    public bool triggerd;

    Player player;

    [HideInInspector]
    public float ExplosionRadius { get { return 6.0f; } }
    EventsRegistry eventsRegistry;
    // Use this for initialization
    void Start()
    {
        eventsRegistry= GameObject.Find("SceneManager")
            .GetComponent<EventsRegistry>();
        
        
        _audio = GetComponent<AudioSource>();
        p = transform.Find("explosion").gameObject.GetComponent<ParticleSystem>();
        StartCoroutine(trigger());

        GameObject pObj = GameObject.Find("player");
        if (pObj != null)
        {
            player = pObj.GetComponent<Player>();
        }
    }

    IEnumerator trigger()
    {
        // Until this wait ends, triggerd stays false, and both OnTriggerEnter and Boom ignore
        // every call.
        yield return new WaitForSeconds(3);
        _audio.Stop();
        _audio.clip = audioClips[1];
        _audio.Play();
        triggerd = true;
    }

    // Update is called once per frame
    void Update()
    {
        Debug.DrawRay(
            transform.position + new Vector3(0, 0.1f, 0),
            transform.forward.normalized * -1 * ExplosionRadius,
            Color.green);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (exploded)
            return;
        if (other.gameObject.layer != 9 && other.gameObject.layer != 10)
            return;
        if (!triggerd)
            return;

        //ignore player in ghost state
        if (player != null && 
            other.gameObject == player.gameObject 
            && player.isGhost)
            return;

        // Boom checks exploded and triggerd again, so callers from elsewhere get the same guards.
        Boom();
    }



    /// <summary>
    /// True only if a ray from 0.7 above the mine toward c's origin hits c first, within
    /// ExplosionRadius (6).
    /// </summary>
    public bool RaycastHitTest(Collider c, LayerMask mask) 
    {
        RaycastHit hit = new RaycastHit();

        // The ray starts 0.7 above the mine. A hit counts only within 6 units of that point, and
        // only if the first collider on a mask layer is c itself, so a nearer wall returns false.
        Vector3 p1 = transform.position + new Vector3(0, 0.7f, 0);

        Vector3 vectorFromP1ToP2 = c.gameObject.transform.position - p1;



        if (Physics.Raycast(
            p1,
            vectorFromP1ToP2,
            out hit,
            ExplosionRadius, 
            mask))
        {
            if (hit.collider == c)
                return true;
        }

        return false;
    }



    IEnumerator Explode()
    {
        p.Play();
        transform.Find("mine").gameObject.GetComponent<MeshRenderer>().enabled = false;
        _audio.Stop();
        _audio.clip = audioClips[0];
        _audio.volume = 1;
        _audio.Play();
        // The 1.1-second wait lets the child explosion particles and the sound play before Destroy
        // removes them along with the mine.
        yield return new WaitForSeconds(1.1f);


        Destroy(this.gameObject);
        yield return null;


    }
    internal void Boom()
    {
        if (exploded||!triggerd) return;
            // Because this is set before the event is raised, a handler that calls Boom on this
            // mine again returns at once.
            exploded = true;
        eventsRegistry
            .RaiseEvent_MineExplodedEvent(
            this,
            new CustomEventHandlerParam(transform.position)
            );
        StartCoroutine(Explode());

    }
}
