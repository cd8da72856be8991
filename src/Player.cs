/*
 * Drives the player character: a NavMeshAgent walks it toward the scene manager's marker, the
 * Animator's root motion sets the agent speed, and a LineRenderer draws the remaining path. Each
 * gadget action takes an item from PlayerRelated, fires an animator trigger and sets a lock, then
 * a delayed Invoke spawns the object and releases the lock. Health, ragdoll death, the win event
 * and a timed freeze share the isAlive and Freeze flags, which the actions check first. Start must
 * run before the other calls, because it fetches the components and scene objects they use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

[SelectionBase]
public class Player : MonoBehaviour
{
    public GameObject rightHandBone;
    [HideInInspector]
    public bool isAlive { get; private set; }
    [HideInInspector]
    public Animator animator;
    [HideInInspector]
    public NavMeshAgent nav_agent;
    
    // private variables
    // assign later
    private SceneManagerScript SceneManager;
   
    public AudioClip[] AudioSources = new AudioClip[4];

    public Material GhostMaterial;
    public Material FreezeMaterial;

    private LineRenderer destinationPathRenderer;
    private Vector3 pathOffset = new Vector3(0,0.1f,0);
    [HideInInspector]
    public bool teleporting;

    // Player value holders
    private PlayerRelated related;  // mines etc

    private EventsRegistry eventsRegistry;
    private GhostSwitcher ghostSwitcher;

    private SwitchMaterial m_switch;
    /// <summary>
    /// Set by the win event; once true, AddDamage no longer lowers health.
    /// </summary>
    private bool playerWon = false;

    private void Awake()
    {
        isAlive = true;
        // Starts with the physics limbs kinematic and their colliders off, so the Animator
        // controls the body.
        RagDoll(false);
    }
	/********************************************* Player Cycle ********************/
	// kills the player
    public void KillPLayer(){
        // The isAlive guard makes repeat calls, such as several hits in one frame, do nothing
        // after the first death.
        if(isAlive)
        {
            resetAnimation();
            GetComponent<AudioSource>().Stop();
            isAlive = false;

            ResetDestinationPathRenderer();
            
            if (nav_agent != null)
            {
                // Stops the agent and clears its route so that nothing keeps steering the body
                // once the ragdoll takes over.
                nav_agent.isStopped = true;
                nav_agent.SetDestination(transform.position);
                nav_agent.ResetPath();

                ResetDestinationPathRenderer();
            }

            RagDoll(true);
            eventsRegistry.RaiseEvent_PlayerDiedEvent(this, new CustomEventHandlerParam());
            GetComponent<LineRenderer>().enabled = false;
            SceneManager.PlayCenematic_PlayerDead();
        }
    }

    public void resetAnimation()
    {
        GetComponent<AudioSource>().Stop();
    }
    // resurrect the player
    public void RevivePLayer(){
        if(!isAlive)
        {
            isAlive=true;
            Health = 100.0f;
            RagDoll(false);
        }
    }

    /// <summary>
    /// True hands the body to physics: the Animator is switched off, the colliders under the child
    /// named "metarig" are switched on, and every child Rigidbody becomes non-kinematic. False
    /// reverses all three. A child named "metarig" must exist.
    /// </summary>
    public void RagDoll(bool b)
    {
        GetComponent<Animator>().enabled = !b;
        
            Collider[] cols = transform.Find("metarig").gameObject.GetComponentsInChildren<Collider>();
            foreach (Collider col in cols)
            {
                col.enabled = b;
            }
        

        Rigidbody[] limbs = GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody limb in limbs)
        {
            limb.isKinematic = !b;
        }
    }
	
    // reduce life
    private float health = 100.0f;
    [HideInInspector]
    public float Health
    {
        get { return health; }
        private set { health = value; }
    }

	void Start()
	{

		animator = GetComponent<Animator>();
        // Both lookups need a scene object named "SceneManager"; the event registry is optional,
        // as the null check below shows.
        SceneManager = GameObject.Find("SceneManager").GetComponent<SceneManagerScript>();
        related = GetComponent<PlayerRelated>();
        destinationPathRenderer = GetComponent<LineRenderer>();

        nav_agent = GetComponent<NavMeshAgent>();

        ghostSwitcher = GetComponent<GhostSwitcher>();
        eventsRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();

        if (eventsRegistry != null)
        {
            eventsRegistry.PlayerWonEvent += eventsRegistry_PlayerWonEvent;
        }

        animator.SetTrigger("halt");

        ResetDestinationPathRenderer();

        m_switch = GetComponent<SwitchMaterial>();
	}

    void OnDisable()
    {
        // Pairs with OnEnable, so enable and disable cycles never leave the handler subscribed
        // twice.
        if(eventsRegistry != null)
        {
            eventsRegistry.PlayerWonEvent -= eventsRegistry_PlayerWonEvent;
        }
    }

    // Subscribes again when re-enabled; the first subscription is in Start.
    void OnEnable()
    {
        if(eventsRegistry != null)
        {
            eventsRegistry.PlayerWonEvent += eventsRegistry_PlayerWonEvent;
        }
    }

    private void eventsRegistry_PlayerWonEvent(object sender, CustomEventHandlerParam paral)
    {
        // Halts movement but keeps the player alive; playerWon then blocks further damage.
        StopPlayer();
        playerWon = true;
    }

    public bool isGhost
    {
        get
        {
            return ghostSwitcher.isGhost;
        }
    }
	void Update()
	{
        if(isAlive)
            DrawDestinationPath(nav_agent.path);
        else
            ResetDestinationPathRenderer();

        // Arrival test: when the agent is within its stopping distance of the destination while
        // the walk state plays, it is zeroed, stopped, its path is cleared and the halt trigger is
        // set.
        if (isAlive && Vector3.Distance(nav_agent.destination, transform.position) <= nav_agent.stoppingDistance)
        {
            // Done
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("walk") )
            {
                nav_agent.velocity = Vector3.zero;
                nav_agent.isStopped = true;
                nav_agent.ResetPath();
                if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle") )
                {
                    animator.SetTrigger("halt");
                }
                
            }
        }

	}

    public void ResetDestinationPathRenderer()
    {
        destinationPathRenderer.SetPosition(0, transform.position);
        destinationPathRenderer.SetPosition(1, transform.position);
    }


    public bool Freeze { get { return freeze; } set { freeze = value; } }
    private bool freeze = false;
     void OnAnimatorMove()
     {    
         // Skipping frames with a zero deltaTime, such as a paused game, avoids dividing by zero.
         if(Time.deltaTime > 0)
             if (Freeze || ! isAlive)
             {//https://forum.unity.com/threads/setting-a-navmeshagent-speed-based-on-root-motion.406851/
                 nav_agent.speed = 0;
             }
             else
             {
                 // Because this callback exists, the Animator no longer moves the transform
                 // itself, and its root motion only sets the agent speed. Example: 0.05 units
                 // moved in a 0.02 s frame gives 2.5 units/s, which is doubled to 5.
                 nav_agent.speed = (animator.deltaPosition / Time.deltaTime).magnitude * 2f;
             }
     }
    
     private void DrawDestinationPath(NavMeshPath path)
     {
         if (destinationPathRenderer != null)
         {
             // With fewer than two corners there is no segment to draw, so only the first point is
             // moved to the player.
             if (path.corners.Length < 2)
             {
                 destinationPathRenderer.SetPosition(0, transform.position + pathOffset);
                 return;
             }

             destinationPathRenderer.positionCount = path.corners.Length;

             for (int i = 0; i < path.corners.Length; i++)
             {
                 // Corners are written in reverse: for corners A, B, C the line gets C, B, A, so
                 // point 0 is the destination and the last point is the one nearest the player.
                 destinationPathRenderer.SetPosition(i,  path.corners[path.corners.Length - 1 - i] + pathOffset);
             }
         }
     }

    
    public void MovePlayerToMarkerDestination()
    {

        if (isAlive && !Freeze)
        {
            // Moves only if a marker exists more than 0.2 units away. The move trigger fires only
            // from Idle, so a player who is already walking just gets a new destination.
            if (SceneManager.MarkerPosition.HasValue && Vector3.Distance(SceneManager.MarkerPosition.Value, transform.position) > 0.2f)
            {
                if (SceneManager.MarkerPosition.HasValue)
                {
                    nav_agent.SetDestination(SceneManager.MarkerPosition.Value);
                    nav_agent.isStopped = false;

                    if (animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                    {
                        animator.SetTrigger("move");
                    }
                }
            }
        }
    }
   
    public void StopPlayer()
    {
        if (isAlive && nav_agent != null)
        {
            // Only pauses the agent. The path is kept, which lets FreezeMode(false) resume it
            // through hasPath.
            nav_agent.isStopped = true;

            if (animator.GetCurrentAnimatorStateInfo(0).IsName("walk"))
            {
                animator.SetTrigger("halt");
            }
        }
    }


    /// <summary>
    /// Second step of placing a mine, run 0.7 s after PlaceMine. It spawns the mine under the scene
    /// object "mines" at the spot saved at press time, then frees the lock 0.9 s later, so mines
    /// can be placed at most once every 1.6 s.
    /// </summary>
    void Reset_isplacingTime_lock()
    {
        GameObject mine = GameObject.Instantiate(related.minePrefab, transform.position, Quaternion.identity);
        mine.transform.position = _placemine;
        mine.transform.parent = GameObject.Find("mines").transform;

        Invoke("SetisplacingMineTime_lock_false", 0.9f);
    }
    void SetisplacingMineTime_lock_false()
    {
        isplacingMineTime_lock = false; 
    }

    bool isplacingMineTime_lock = false;
    Vector3 _placemine;
    public bool PlaceMine()
    {

        if (isAlive && !Freeze)
        {
            if (!isplacingMineTime_lock)
            {
                
                // GetMine takes a mine from the stock at once, before the animation and the
                // delayed spawn.
                if (related.minePrefab != null && related.GetMine())
                {

                    // The drop point is 1.2 units ahead of the player at press time and is kept in
                    // _placemine even if the player moves before the mine spawns.
                    _placemine = transform.position + 1.2f * transform.forward;
                    animator.SetTrigger("PlaceMine");
                    isplacingMineTime_lock = true;
                    Invoke("Reset_isplacingTime_lock", 0.7f);
                    return true;
                }
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Sound is tied only to the walk state on layer 0; idle, frozen or dead states report silence.
    /// </summary>
    public bool IsMakingSound()
    {
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("walk"))
        {
            return true;
        }
        return false;
                
    }

    void Reset_isThrowingNoiseMakerTime_lock()
    {
        // Runs 0.3 s after ThrowNoiseMaker. It spawns the noise maker at the right hand bone,
        // tilts it -90 degrees on x, and throws it toward where the marker is now, not where it
        // was when the throw began.
        GameObject NoiseMaker = GameObject.Instantiate(related.noiseMakerPrefab, related.player_rightHandBone.transform.position, Quaternion.identity);
        NoiseMaker.transform.Rotate(-90, 0, 0); 
        NoiseMaker.transform.parent = GameObject.Find("noiseMakers").transform;
        NoiseMaker.GetComponent<NoiseMaker>().Throw(related.player_rightHandBone.transform.position, SceneManager.Marker.transform.position);
        isThrowingNoiseMakerTime_lock = false;
    }

    bool isThrowingNoiseMakerTime_lock = false;
    internal bool ThrowNoiseMaker()
    {
        if (isAlive && !Freeze)
        {
            if (!isThrowingNoiseMakerTime_lock)
            {

                if (related.noiseMakerPrefab != null &&
                    related.player_rightHandBone != null)
                {
                    // A throw needs a marker to aim at, and the item is taken only once a marker
                    // exists.
                    if (SceneManager.MarkerPosition.HasValue && related.GetNoiseMaker())
                    {
                        transform.LookAt(SceneManager.Marker.transform);
                        isThrowingNoiseMakerTime_lock = true;

                        animator.SetTrigger("Throw");

                        Invoke("Reset_isThrowingNoiseMakerTime_lock", 0.3f);
                        return true;
                    }

                }
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// 0 means free; 1 and 2 mean the first or the second teleporter of the pair is waiting to
    /// spawn.
    /// </summary>
    int isPlacingTeleporterTime_lock = 0;

    internal void PlaceTeleporter()
    {
        if (isAlive && !Freeze && (isPlacingTeleporterTime_lock == 0))
        {

            GameObject parent = GameObject.Find("ParentTeleports");
            if (parent != null)
            {
                // The number of children already under "ParentTeleports" picks which teleporter of
                // the pair is placed; with two or more children, nothing happens. Only the first
                // teleporter consumes a teleport point.
                int teleportsCount = parent.transform.childCount;

                // teleport one
                if (teleportsCount == 0 && related.teleport1 != null && related.GetTeleportPoint())
                {
                    animator.SetTrigger("PlaceMine");
                    isPlacingTeleporterTime_lock = 1;
                    Invoke("Reset_isPlacingTeleporterTime_lock", 0.3f);
                }
                // teleport 2
                if (teleportsCount == 1 && related.teleport2 != null)
                {
                    animator.SetTrigger("PlaceMine");
                    isPlacingTeleporterTime_lock = 2;
                    Invoke("Reset_isPlacingTeleporterTime_lock", 0.3f);
                }
            }
        }
    }

    void Reset_isPlacingTeleporterTime_lock()
    {
        GameObject teleport = null;
        if (isPlacingTeleporterTime_lock == 1)
        {
            // Spawned 1.2 units ahead of where the player stands when the delayed call runs, 0.3 s
            // after the request.
            teleport = GameObject.Instantiate(related.teleport1, transform.position + 1.2f * transform.forward, Quaternion.identity);
        }
        if (isPlacingTeleporterTime_lock == 2)
        {
            teleport = GameObject.Instantiate(related.teleport2, transform.position + 1.2f * transform.forward, Quaternion.identity);
        }

        if (teleport != null)
        {
            GameObject parent = GameObject.Find("ParentTeleports");
            animator.ResetTrigger("PlaceMine");
            teleport.transform.parent = parent.transform;
            teleport.transform.Rotate(90, 0, 0);
            if (isPlacingTeleporterTime_lock == 2)
            {
                // Placing the second teleporter of the pair starts the Teleports timer on the
                // parent.
                parent.GetComponent<Teleports>().startTimer();
            }
            isPlacingTeleporterTime_lock = 0;
        }
    }

    bool isThrowingFreezeGasTime_lock = false;
    internal bool ThrowFreezeGas()
    {
        if (isAlive && !Freeze)
        {
            if (!isThrowingFreezeGasTime_lock)
            {

                if (related.freezeGasPrefab != null &&
                    related.player_rightHandBone != null && related.GetFreezeGas())
                {
                    // Unlike the noise maker, freeze gas needs no marker; without one the player
                    // keeps its facing and the gas lands on the player's own position.
                    if (SceneManager.MarkerPosition.HasValue)
                    {
                        transform.LookAt(SceneManager.Marker.transform);
                    }

                    isThrowingFreezeGasTime_lock = true;

                    animator.SetTrigger("Throw");

                    Invoke("Reset_isThrowingFreezeGasTime_lock", 0.3f);
                    return true;
                    

                }
            }
            return false;
        }
        return false;
    }
    void Reset_isThrowingFreezeGasTime_lock()
    {
        GameObject FreezeGas = GameObject.Instantiate(related.freezeGasPrefab, related.player_rightHandBone.transform.position, Quaternion.identity);
        animator.ResetTrigger("Throw");
        FreezeGas.transform.parent = GameObject.Find("FreezeGases").transform;
        FreezeGas.GetComponent<FreezeGas>().Throw(related.player_rightHandBone.transform.position, SceneManager.MarkerPosition.HasValue ? SceneManager.Marker.transform.position : transform.position);
        isThrowingFreezeGasTime_lock = false;
    }
    
    internal void AddDamage(float value)
    {
        if (!playerWon)
        {
            Health -= value;
        }

        // Example: health 30 and damage 45 give -15, which is clamped to 0, and the player dies.
        if (Health <= 0)
        {
            Health = 0;
            KillPLayer();
        }
    }

    internal bool inFreezeMode()
    {
        // Both the "Frozen" and "Frozen1" states on layer 0 count as frozen.
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Frozen") || animator.GetCurrentAnimatorStateInfo(0).IsName("Frozen1"))
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Freezing does nothing for a ghost, a dead player, or one already frozen.
    /// </summary>
    internal void FreezeMode(bool b)
    {
        
        if (b  && isAlive && !isGhost && !inFreezeMode())
        {
            nav_agent.isStopped = true;
            
            if (!inFreezeMode())
            {
                animator.SetTrigger("freeze");
            }
            m_switch.Switch(FreezeMaterial, UnityEngine.Rendering.ShadowCastingMode.On, 0);

            // Any pending unfreeze is stopped before a new one starts, so only one 3 s timer is
            // live.
            if (Reset_FreezeModeCoroutine != null)
                StopCoroutine(Reset_FreezeModeCoroutine);

            Reset_FreezeModeCoroutine = StartCoroutine(Reset_FreezeMode_trigger());
            
        }
        else if (!b)
        {
            // Walking resumes only if the agent still has a path, and the frozen material is
            // swapped back only for a non-ghost.
            if (nav_agent.hasPath)
            {
                nav_agent.isStopped = false;
            }
            if(!isGhost)
                m_switch.Reset();
            if (inFreezeMode())
            {
                animator.SetTrigger("unfreeze");
            }
        }
    }

    Coroutine Reset_FreezeModeCoroutine;
    IEnumerator Reset_FreezeMode_trigger()
    {
        // After 3 s the player is unfrozen through the same FreezeMode entry point.
        yield return new WaitForSeconds(3);
        FreezeMode(false);
    }
}
