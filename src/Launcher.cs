/*
 * Drives a stationary turret that sweeps back and forth until it sees the player, then turns
 * toward them and shoots. Each Update asks every child ZombieSightObject for a sight value and
 * keeps the highest. TestCoroutines uses that value to switch the single activeCoroutine between
 * Roaming and AttackPlayer. The _roaming and _attackPlayer flags are set by the coroutines
 * themselves, so each switch happens once per transition. After the registry's player-won event,
 * the turret goes on roaming for the rest of the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Launcher : MonoBehaviour, IZombieSightObjectParent
{
    public float RotationAngle = 150;
    public float RotationSpeed = 1;
    public float BulletTime = .7f;
    
    [HideInInspector]
    public bool isAlive = true;
    private ZombieSightObject sightObject;
    private Player player;
    /// <summary>
    /// Highest value any child sight object returned this frame. A positive value means the player
    /// was seen; it is zeroed whenever there is no live player or the launcher is dead.
    /// </summary>
    private int _lastCheckedPlayerSight;
    private int BulletDamageOnPlayer = 100;
    private GameObject zombies;
    private AudioSource _audio;
    private ParticleSystem spark;
    private EventsRegistry eventsRegistry;
    private bool playerWon;
    private Vector3 enemy_sightOffset = new Vector3(0, 1, 0);
    public Vector3 Enemy_sightOffset { get { return enemy_sightOffset; } }
    private Vector3 player_sightOffset = new Vector3(0, 1, 0);
    public Vector3 Player_sightOffset { get { return player_sightOffset; } }
    private Vector3 other_zombies_sightOffset = new Vector3(0, 1, 0);

    private void Start()
    {
        zombies = GameObject.Find("zombies");

        SetPlayer();
        sightObject = GetComponentInChildren<ZombieSightObject>();
        // The facing at Start is the fixed centre of the sweep; Roaming measures all its angles
        // from it.
        forward = transform.forward.normalized;
        _audio = GetComponent<AudioSource>();
        StartRoaming();

        spark = transform.Find("spark").gameObject.GetComponent<ParticleSystem>();
        eventsRegistry = GameObject.Find("SceneManager").GetComponent<EventsRegistry>();

        if (eventsRegistry != null)
        {
            eventsRegistry.PlayerWonEvent += eventsRegistry_PlayerWonEvent;
        }
    }

    private void eventsRegistry_PlayerWonEvent(object sender, CustomEventHandlerParam paral)
    {
        playerWon = true;
    }

    Vector3 forward;
    Coroutine activeCoroutine;

    void StartRoaming()
    {
        // Stopping the previous coroutine first keeps only one of Roaming or AttackPlayer running.
        if (activeCoroutine != null)
        {
            StopCoroutine(activeCoroutine);
        }
        activeCoroutine = StartCoroutine(Roaming());
    }

    private void SetPlayer()
    {
        GameObject playerMain = GameObject.Find("player");
        if (playerMain != null)
        {
            player = playerMain.GetComponent<Player>();
        }
    }

    bool IZombieSightObjectParent.isAlive
    {
        get
        {
            return isAlive;
        }
    }

    Vector3 IZombieSightObjectParent.Zombies_sightOffset
    {
        get
        {
            return other_zombies_sightOffset;
        }
    }

    private void Update()
    {
        Debug.DrawRay(transform.position + new Vector3(0, 0.1f, 0), transform.forward.normalized * sightObject.SightDistance, Color.red);

        // The player may not exist yet at Start, so the lookup is retried every frame until it is
        // found.
        if (player == null)
        {
            SetPlayer();
        }

        if (player != null && player.isAlive && isAlive)
        {
            CheckForPlayer_Sight();
        }
        else
        {
            _lastCheckedPlayerSight = 0;
        }

        TestCoroutines();
    }

    private bool _roaming;
    private bool _attackPlayer;

    private void TestCoroutines()
    {
        if (_lastCheckedPlayerSight > 0 && !playerWon)
        {
            if (!_attackPlayer)
            {
                StartAttackPlayer();
            }
        }
        else
        {
            if (!_roaming)
            {
                StartRoaming();
            }
        }
    }

    private void StartAttackPlayer()
    {
        if (activeCoroutine != null)
        {
            StopCoroutine(activeCoroutine);
        }
        activeCoroutine = StartCoroutine(AttackPlayer());
    }

    private void CheckForPlayer_Sight()
    {
        int tmp_lastCheckedPlayerSight = 0;
        ZombieSightObject[] zombieSightObjects = GetComponentsInChildren<ZombieSightObject>();
        foreach (ZombieSightObject enemySightObject in zombieSightObjects)
        {
            int localSight = enemySightObject.CheckForPlayer_Sight(player, this);
            if (localSight > tmp_lastCheckedPlayerSight)
            {
                tmp_lastCheckedPlayerSight = localSight;
            }
        }
        _lastCheckedPlayerSight = tmp_lastCheckedPlayerSight;
    }

    IEnumerator Roaming()
    {
        _roaming = true;
        _attackPlayer = false;
        // With the default RotationAngle of 150, the sweep runs from -75 to +75 degrees around
        // forward. Each step uses one frame's deltaTime but the loop yields twice. At
        // RotationSpeed 1 and 60 fps, rot therefore changes 1.25 degrees every two frames, about
        // 37.5 degrees per second.
        float angle = RotationAngle / 2f;
        // Starting from the current offset lets a sweep resume where attacking left the turret
        // instead of snapping back to centre.
        float rot = Helper.GetAngle(forward, transform.forward);

        yield return null;

        while (true)
        {
            while (rot > -1 * angle)
            {
                yield return null;
                rot -= 1f * angle * Time.deltaTime * RotationSpeed;
                Vector3 stepdirection = (Quaternion.Euler(0, rot, 0) * forward).normalized;
                transform.rotation = Quaternion.LookRotation(stepdirection);
                yield return null;
            }

            while (rot < angle)
            {
                yield return null;
                rot += 1f * angle * Time.deltaTime * RotationSpeed;
                Vector3 stepdirection = (Quaternion.Euler(0, rot, 0) * forward).normalized;
                transform.rotation = Quaternion.LookRotation(stepdirection);
                yield return null;
            }

            yield return null;
        }
    }

    IEnumerator AttackPlayer()
    {
        _roaming = false;
        _attackPlayer = true;
        float bulletTime_var = 0;

        while (true)
        {
            Vector3 direction = player.transform.position - transform.position;
            direction.y = 0;

            Quaternion currentRotation = transform.rotation;
            Quaternion wantedRotation = Quaternion.LookRotation(direction);
            // Turns at most 50 degrees per second toward the player on the horizontal plane, since
            // direction.y is zeroed.
            transform.rotation = Quaternion.RotateTowards(currentRotation, wantedRotation, Time.deltaTime * 50f);

            float viewingDirectionValue = Vector3.Angle(direction, transform.forward);
            if (viewingDirectionValue < 10)
            {
                // Fires at once on the first aligned frame, while the timer is still 0, then again
                // once the timer passes BulletTime. The timer only advances while the turret is
                // within 10 degrees of the player, so with BulletTime 0.7 the next shot needs
                // roughly 0.7 seconds of aligned time.
                if ((bulletTime_var > BulletTime) || bulletTime_var == 0f)
                {
                    _audio.Play();
                    spark.Play();
                    player.AddDamage(BulletDamageOnPlayer);
                    bulletTime_var = 0;
                }

                bulletTime_var += Time.deltaTime;

            }
            yield return null;
        }
    }
}
