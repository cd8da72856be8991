/*
 * Drives one zombie: health, freezing, player tracking and walk speed, shared with the state
 * machine behaviours that OnEnable wires to it. Each FixedUpdate polls the child
 * ZombieSightObjects and the player's sound, stores the best results as integers, looks for a
 * visible zombie that is chasing, and reopens a three-second tracking window when the player is
 * seen or heard. Update advances the freeze clock and ends the freeze once it passes the end time.
 * Damage is divided by ZombiePower, and health at or below 1 turns the body into a ragdoll and
 * stops navigation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[SelectionBaseAttribute]
public class ZombieScript : MonoBehaviour, IZombieSightObjectParent {

    [HideInInspector]
    public GameObject SceneManager;
    /// <summary>
    /// Set in OnEnable to the second Animator among the children; its layer-0 state names drive the
    /// chase and freeze checks.
    /// </summary>
    [HideInInspector]
    public Animator fsm;
    /// <summary>
    /// This object's own Animator, used for halt and damage triggers and the L_speed parameter;
    /// RagDoll switches it off.
    /// </summary>
    [HideInInspector]
    public Animator animator;
    [HideInInspector]
    public UnityEngine.AI.NavMeshAgent nav_agent;
    /// <summary>
    /// Handle of the single behaviour coroutine; StartCurrentCoroutine stops it before starting the
    /// next.
    /// </summary>
    [HideInInspector]
    public Coroutine activeCoroutine;

    public GameObject rightHandBone;
    Player _player;

    [HideInInspector]
    public bool isAlive = true;

    float sightDetectionAngle;
    [HideInInspector]
    public bool isFrozen = false;
    [HideInInspector]
    public float FreezeTime = 10;
    public AudioClip[] AudioClips = new AudioClip[4];
    /// <summary>
    /// Colour the skin material takes while frozen.
    /// </summary>
    public Color skinCrazyColor;
    /// <summary>
    /// Index into the ZombieModel renderer's materials of the skin to recolour.
    /// </summary>
    public int skin_material_index;

    bool stopPlaying = false;

    /// <summary>
    /// freezeTimeVar counts seconds on the freeze clock; freezeEndTime is the clock value at which
    /// the freeze ends.
    /// </summary>
    float freezeTimeVar = 0;
    float freezeEndTime = 0;
    /// <summary>
    /// Black means the original skin colour has not been captured yet.
    /// </summary>
    Color skinColor = Color.black;


    public float ZombiePower = 1.0f;
    float health = 100;

    GameObject zombies;
    /// <summary>
    /// Seconds the player's position keeps being copied after the last detection.
    /// </summary>
    float player_trackingTime = 3;
    EventsRegistry eventsRegistry;
    /// <summary>
    /// Elapsed tracking seconds; once it reaches player_trackingTime, tracking has stopped.
    /// </summary>
    float trackTimerVariable = 0;
    [HideInInspector]
    public bool EnableSightLine = true;

    [HideInInspector]
    public ZombieScript detectedChasingZombie;
    [HideInInspector]
    public bool inFasterSpeed = false;

    float soundDetectionDistance = 6.0f;

    public float Enemy_InitialSpeedMultiplier = 1.0f;
    public float Enemy_FasterSpeedMultiplier = 1.3f;

    /// <summary>
    /// Added to this zombie's position to form the eye point that sight rays start from.
    /// </summary>
    [HideInInspector]
    public Vector3 enemy_sightOffset = new Vector3(0, 2, 0);
    [HideInInspector]
    public Vector3 player_sightOffset = new Vector3(0, 1, 0);
    Vector3 otherZombies_sightOffset = new Vector3(0, 1, 0);

    [HideInInspector]
    public Vector3 playerTrackedPosition
    {
        get;
        set;
    }

    [HideInInspector]
    public Player player
    {
        get
        {
            return _player;
        }
    }
    /// <summary>
    /// Latest detection results: sight and shoot sight range from 0 to 2, and sound is 0 or 1.
    /// </summary>
    int _lastCheckedPlayerSound = 0;
    int _lastCheckedPlayerSight = 0;
    int _lastCheckedPlayerShootSight = 0;

    [HideInInspector]
    public ZombieCoroutineBase activeCoroutineScript
    {
        get;
        private set;
    }

    public bool StopPlaying
    {
        get { return stopPlaying; }
        private set
        {
            // fsm must already be assigned by OnEnable, or this trigger cannot be set.
            if (value == true)
            {
                fsm.SetTrigger("DisableFSM");
            }
            stopPlaying = value;
        }
    }

    [HideInInspector]
    internal ZombieScript attacker;

    public void SetActiveCouroutineScript(ZombieCoroutineBase script)
    {
        activeCoroutineScript = script;
    }

    public void EnterFreezeMode()
    {

        // Only the first call resets the clock, recolours the skin and fires Freeze; a repeat
        // while in the Freeze state only moves the end time.
        if (!fsm.GetCurrentAnimatorStateInfo(0).IsName("Freeze"))
        {
            freezeTimeVar = 0;
            freezeEndTime = 0;
            var renderer = transform.Find("ZombieModel").gameObject.GetComponent<SkinnedMeshRenderer>();
            Material mat = renderer.materials[skin_material_index];

            // The original colour is captured once, so a later freeze never stores the frozen
            // colour as the original.
            if (skinColor == Color.black) skinColor = mat.color;
            mat.color = skinCrazyColor;


            isFrozen = true;
            fsm.SetTrigger("Freeze");
        }
        // Example: FreezeTime 10 and a new gas 4 seconds into a freeze moves the end to 14 on the
        // same clock, giving 10 more seconds.
        freezeEndTime = FreezeTime + freezeTimeVar;
    }

    public void ExitFreezeMode()
    {
        var renderer = transform.Find("ZombieModel").gameObject.GetComponent<SkinnedMeshRenderer>();
        Material mat = renderer.materials[skin_material_index];
        // Restores the colour that EnterFreezeMode captured.
        mat.color = skinColor;

        isFrozen = false;
        freezeEndTime = 0;
    }



    public bool isChasing()
    {
        return fsm.GetCurrentAnimatorStateInfo(0).IsName("ChasePlayer") || fsm.GetCurrentAnimatorStateInfo(0).IsName("AttackPlayer");
    }

    [HideInInspector]
    public float Health
    {
        get { return health; }
        private set
        {
            health = value;
        }
    }

    public void AddDamage(float value)
    {
        // Example: 50 damage at ZombiePower 2 removes 25 health.
        float proc = value / ZombiePower;
        Health -= proc;
        // Health at or below 1 counts as dead, so 0.5 remaining still kills.
        if (Health <= 1)
        {
            Health = 0;
            KillZombie();
        }
    }

	void Start () {
        SceneManager = GameObject.Find("SceneManager");
        zombies = GameObject.Find("zombies");
        nav_agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        animator = GetComponent<Animator>();

        GameObject p = GameObject.Find("player");
        // The player may not exist yet; Update keeps searching each frame until it does.
        if (p != null) _player = p.GetComponent<Player>();

        // Starts with the bones kinematic and their colliders off so the Animator controls the
        // body.
        RagDoll(false);

        // The first subscription happens here, because OnEnable runs before Start while
        // eventsRegistry is still null.
        eventsRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();
        if (eventsRegistry != null)
        {
            eventsRegistry.PlayerWonEvent += new EventHandlerCustom(eventsRegistry_PlayerWonEvent);
            eventsRegistry.PlayerTeleportedEvent += new EventHandlerCustom(eventsRegistry_PlayerTeleportedEvent);
        }
        InitialSpeed();
    }

    void eventsRegistry_PlayerWonEvent(object sender, CustomEventHandlerParam paral)
    {
        StopPlaying = true;
    }


    void eventsRegistry_PlayerTeleportedEvent(object sender, CustomEventHandlerParam paral)
    {
        // If tracking is still running, closing the window stops the zombie from copying the
        // player's position after the teleport.
        if (stillTrackingPosition()) trackTimerVariable = player_trackingTime;
    }


    void FixedUpdate()
    {
        // When the player is missing or dead, or this zombie is dead, the sight results reset, but
        // the sound result keeps its last value.
        if (player != null && player.isAlive && isAlive)
        {
            CheckForPlayer_ShootSight();
            CheckForPlayer_Sight();
            CheckForPlayer_Sound();
        }
        else
        {
            _lastCheckedPlayerShootSight = 0;
            _lastCheckedPlayerSight = 0;
        }

        detectedChasingZombie = CheckForOtherZombiesChaseSight();

        // Any sight level or a heard sound reopens tracking, unless the player is teleporting.
        if (_lastCheckedPlayerSight > 0 || _lastCheckedPlayerSound > 0)
        {
            if (!player.teleporting)
            {
                StartTrackPlayer();
            }
        }

        UpdateTracking();
    }

    void Update()
    {
        if (_player == null)
        {
            GameObject p = GameObject.Find("player");
            if (p != null) _player = p.GetComponent<Player>();
        }
        // The freeze clock runs every frame, frozen or not, and EnterFreezeMode reads it to set
        // the end time.
        freezeTimeVar += Time.deltaTime;
        if (isFrozen && freezeTimeVar > freezeEndTime)
        {
            isFrozen = false;
            ExitFreezeMode();
        }
    }

    public bool stillTrackingPosition()
    {
        return trackTimerVariable < player_trackingTime;
    }

    void UpdateTracking()
    {
        if (player == null) return;
        // While the window is open and the player is not a ghost, the tracked position follows the
        // player on every fixed step.
        if (trackTimerVariable < player_trackingTime && !player.isGhost)
        {
            trackTimerVariable += Time.deltaTime;
            playerTrackedPosition = player.gameObject.transform.position;
        }
        // A ghost player closes the window at once, leaving the last tracked position in place.
        if (player.isGhost)
        {
            trackTimerVariable = player_trackingTime;
        }

    }

    void StartTrackPlayer()
    {
        trackTimerVariable = 0;
    }

    void OnDisable()
    {
        if (eventsRegistry != null)
        {
            eventsRegistry.PlayerTeleportedEvent -= new EventHandlerCustom(eventsRegistry_PlayerTeleportedEvent);
            eventsRegistry.PlayerWonEvent -= new EventHandlerCustom(eventsRegistry_PlayerWonEvent);
        }
    }

    void OnEnable()
    {
        // Read here as well because OnEnable runs before Start.
        nav_agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        animator = GetComponent<Animator>();
        // Re-enabled: the handlers OnDisable removed are added again (the first time, Start adds them).
        if (eventsRegistry != null)
        {
            eventsRegistry.PlayerWonEvent += new EventHandlerCustom(eventsRegistry_PlayerWonEvent);
            eventsRegistry.PlayerTeleportedEvent += new EventHandlerCustom(eventsRegistry_PlayerTeleportedEvent);
        }
        var animators = GetComponentsInChildren<Animator>();
        // Index 0 is this object's own Animator, so the second one is the state machine, and each
        // listed behaviour gets this script.
        if (animators.Length > 1)
        {
            fsm = animators[1];
            fsm.GetBehaviour<ZombieRoamingStateMachineBehaviour>().enemyScript = this;
            fsm.GetBehaviour<ZombieInvestigateStateMachineBehaviour>().enemyScript = this;
            fsm.GetBehaviour<ZombieChasePlayerStateMachineBehaviour>().enemyScript = this;
            fsm.GetBehaviour<ZombieAttackPlayerStateMachineBehaviour>().enemyScript = this;
            fsm.GetBehaviour<ZombieEmptyStateMachineBehaviour>().enemyScript = this;
            fsm.GetBehaviour<ZombieFreezeStateMachineBehaviour>().enemyScript = this;
        }
    }

    void OnAnimatorMove()
    {
        // Skips the division when time is paused.
        if (Time.deltaTime > 0.0f)
        {
            // Example: 0.02 units of root motion in a 0.02 second step gives 1 × 1.5 = 1.5; a
            // result of zero is raised to 0.01.
            float velocity = (animator.deltaPosition / Time.deltaTime).magnitude * 1.5f;
            if (velocity == 0) velocity = 0.01f;
            nav_agent.speed = velocity;
        }
    }

    void CheckForPlayer_Sight()
    {
        int p = 0;

        // Keeps the highest level any child sight reports.
        var sights = GetComponentsInChildren<ZombieSightObject>();
        foreach (var sight in sights)
        {
            int i = sight.CheckForPlayer_Sight(player, this);
            if (i > p)
            {
                p = i;
            }
        }

        _lastCheckedPlayerSight = p;
    }


    void CheckForPlayer_Sound()
    {
        int p = 0;
        float distance = GetPlayerEnemyDistance();
        // Sound counts only within 6 units, while the player is alive, making sound and not a
        // ghost.
        if (distance < soundDetectionDistance && player.isAlive && player.IsMakingSound() && !player.isGhost)
        {
            p = 1;
        }
        _lastCheckedPlayerSound = p;
    }

    void CheckForPlayer_ShootSight()
    {
        int p = 0;

        var sights = GetComponentsInChildren<ZombieSightObject>();
        foreach (var sight in sights)
        {
            int i = sight.CheckForPlayer_ShootSight(player, this);
            if (i > p)
            {
                p = i;
            }
        }

        _lastCheckedPlayerShootSight = p;
    }

    public bool CanSeeZombie(ZombieScript zscript)
    {
        var sights = GetComponentsInChildren<ZombieSightObject>();
        for (int i = 0; i < sights.Length; i++)
        {
            if (sights[i].CanSeeZombie(zscript, this)) return true;
        }
        return false;
    }

    public ZombieScript CheckForOtherZombiesChaseSight()
    {
        // Without a zombies group object, no other zombie is ever found.
        if (zombies == null) return null;
        for (var i = 0; i < zombies.transform.childCount; i++)
        {
            var g = zombies.transform.GetChild(i).gameObject;
            if (g == gameObject) continue;
            if (!g.active) continue;
            var z_script = g.GetComponent<ZombieScript>();
            // Zombies whose fsm has not been assigned yet are ignored.
            if (z_script.fsm != null)
            {
                // Only zombies in ChasePlayer or AttackPlayer count, and the first visible one in
                // child order is returned.
                if (!z_script.fsm.GetCurrentAnimatorStateInfo(0).IsName("ChasePlayer") && !z_script.fsm.GetCurrentAnimatorStateInfo(0).IsName("AttackPlayer")) continue;
                if (CanSeeZombie(z_script))
                {
                    return g.GetComponent<ZombieScript>();
                }
            }
        }

        return null;
    }

    public float GetPlayerEnemyDistance()
    {
        return Vector3.Distance(player.gameObject.transform.position, transform.position);
    }

    /// <summary>
    /// Never ends by itself: each frame it re-aims the agent at playerTrackedPosition until
    /// StopCurrentCoroutine or StopAllCoroutines stops it.
    /// </summary>
    internal System.Collections.IEnumerator RunTrackPlayer()
    {
        animator.SetInteger("move", 1);
        bool tracking = true;

        do
        {
            nav_agent.isStopped = false;
            nav_agent.SetDestination(playerTrackedPosition);
            yield return null;

        } while (tracking);
    }

    internal void haltAnimation()
    {
        animator.SetTrigger("H_halt");
        animator.SetTrigger("L_halt");
    }

    internal void HaltNavigation()
    {
        nav_agent.isStopped = true;
    }

    public void StopCurrentCoroutine()
    {
        if (activeCoroutine != null) StopCoroutine(activeCoroutine);
    }

    /// <summary>
    /// Only one behaviour coroutine runs at a time, because the previous one is stopped first.
    /// </summary>
    public void StartCurrentCoroutine(IEnumerator coroutine)
    {
        if (activeCoroutine != null) StopCoroutine(activeCoroutine);
        activeCoroutine = StartCoroutine(coroutine);
    }

    public void InitialSpeed()
    {
        // With the default multiplier of 1, L_speed is left unchanged.
        if (!inFasterSpeed)
        {

            // Normal speed
            float speed = animator.GetFloat("L_speed");
            float proc = speed * Enemy_InitialSpeedMultiplier;

            animator.SetFloat("L_speed", proc);
        }
    }

    public void FasterSpeed()
    {
        // Example: L_speed 2 becomes 2.6 at 1.3, and NormalSpeed divides it back to 2; the flag
        // keeps repeated calls from compounding.
        if (!inFasterSpeed)
        {
            inFasterSpeed = true;
            // Faster speed
            float speed = animator.GetFloat("L_speed");
            float proc = speed * Enemy_FasterSpeedMultiplier;

            animator.SetFloat("L_speed", proc);
        }
    }

    public void NormalSpeed()
    {
        if (inFasterSpeed)
        {
            // Normal speed
            float speed = animator.GetFloat("L_speed");
            float proc = speed / Enemy_FasterSpeedMultiplier;

            animator.SetFloat("L_speed", proc);
            inFasterSpeed = false;
        }
    }
    internal int GetSoundCheck()
    {
        return _lastCheckedPlayerSound;
    }

    internal int GetSightCheck()
    {
        return _lastCheckedPlayerSight;
    }
    internal int GetShootSightCheck()
    {
        return _lastCheckedPlayerShootSight;
    }

    protected void KillZombie()
    {
        // Coroutines stop even if the zombie is already dead; the isAlive check below makes the
        // remaining steps happen once.
        StopAllCoroutines();
        if (isAlive)
        {
            isAlive = false;
            fsm.Play("Empty");
            RagDoll(true);
            // The agent is stopped and its path cleared before it is disabled below.
            if (nav_agent != null)
            {
                nav_agent.isStopped = true;
                nav_agent.SetDestination(transform.position);
                nav_agent.ResetPath();
            }
            haltAnimation();
            nav_agent.enabled = false;

        }
    }

    public void RagDoll(bool b)
    {

        // true hands the bones under the Armature child to physics with their colliders on and the
        // Animator off; false reverses this.
        GetComponent<Animator>().enabled = !b;

        Rigidbody[] ts = transform.Find("Armature").GetComponentsInChildren<Rigidbody>();
        foreach (var t in ts)
        {
            t.isKinematic = !b;
        }

        Collider[] cs = transform.Find("Armature").GetComponentsInChildren<Collider>();
        foreach (var c in cs)
        {
            c.enabled = b;
        }

    }

    internal void Defend(ZombieScript attacker_Script)
    {
        // Frozen zombies ignore attacks, and a null attacker changes nothing.
        if (isFrozen) return;
        if (attacker_Script != null)
        {
            attacker = attacker_Script;
            fsm.SetTrigger("Defend");
        }
    }


    /// <summary>
    /// These getters pass the offsets to the sight objects through IZombieSightObjectParent.
    /// </summary>
    public Vector3 Enemy_sightOffset
    {
        get
        {
            return enemy_sightOffset;
        }
    }

    public Vector3 Zombies_sightOffset
    {
        get
        {
            return otherZombies_sightOffset;
        }
    }

    public Vector3 Player_sightOffset
    {
        get
        {
            return player_sightOffset;
        }
    }

    bool IZombieSightObjectParent.isAlive
    {
        get
        {
            return isAlive;
        }
    }

}
