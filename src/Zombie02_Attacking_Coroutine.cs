/*
 * Ranged attack for this zombie type. Run loops forever. Each pass first closes in on the tracked
 * player position whenever the player is beyond GunRange or out of sight. It then halts, turns to
 * the player, plays the shot sound and spark, and applies GunDamage after a short delay. The
 * attack state machine behaviour polls MoveToRoaming and MoveToInvestigate to leave the state when
 * the player dies or is lost.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using System.Collections.Generic;

public class Zombie02_Attacking_Coroutine : Zombie_Attacking_Coroutine
{

    private ZombieScript z_Script;
    private NavMeshAgent nav_agent;
    private Animator animator;

    private Player player;
    private AudioSource _audio;
    private ParticleSystem spark;

    public float GunRange = 18f;

    private int GunDamage = 100;

    // Use this for initialization
    void Start()
    {
        z_Script = this.GetComponent<ZombieScript>();

        // The spark is the first ParticleSystem under the right hand bone and may be null, which
        // is checked before use.
        spark = z_Script.rightHandBone.GetComponentInChildren<ParticleSystem>();

        animator = this.GetComponent<Animator>();

        nav_agent = this.GetComponent<NavMeshAgent>();

        _audio = this.GetComponent<AudioSource>();
        
        this.SetPlayer();
    }

    private void SetPlayer()
    {
        if (player == null)
        {
            player = GameObject.Find("player").GetComponent<Player>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        this.SetPlayer();

    }


    public override IEnumerator Run()
    {
        z_Script.SetActiveCouroutineScript(this);


        while (true)
        {
            float dist = Vector3.Distance(player.transform.position, this.transform.position);

            if (dist > GunRange || z_Script.GetSightCheck()==0)
            {
                while (!nav_agent.isOnNavMesh)
                {
                    yield return null;
                }

                animator.SetTrigger("L_move");

                yield return null;

                // Follows the tracked position each frame until the player is in range and in
                // sight, or within 0.6 m whether seen or not.
                while (true)
                {
                    dist = Vector3.Distance(player.transform.position, this.transform.position); //v koruntine musim prepocitat vector uz znova

                    nav_agent.SetDestination(z_Script.playerTrackedPosition);

                    if ((dist < GunRange && z_Script.GetSightCheck() > 0) || dist < 0.6f)
                    {
                        break;
                    }

                    yield return null;
                }
            }

            animator.SetTrigger("L_halt");
            animator.SetTrigger("H_attack");
            yield return null;

            this.transform.LookAt(player.transform.position);



            // Uses the second entry of ZombieScript.AudioClips for the shot, so at least two clips
            // are needed.
            _audio.clip = z_Script.AudioClips[1];
            _audio.loop = false;
            _audio.Play();



            if (spark != null)
            {
                spark.Play();
            }

            // Damage lands 0.2 s after the shot starts. With the 1 s wait and a frame, this gives
            // about one shot every 1.2 s plus a few frames while the player stays in range.
            yield return new WaitForSeconds(.2f);

            player.AddDamage(GunDamage);


            yield return new WaitForSeconds(1.0f);
            yield return null;
        }
    }

    public override bool MoveToRoaming()
    {
        return !player.isAlive;
    }

    public override bool MoveToInvestigate()
    {
        // Investigation starts only once tracking has ended and either sight is lost or the player
        // is beyond GunRange.
        return !z_Script.stillTrackingPosition() && (z_Script.GetSightCheck() == 0 || Vector3.Distance(player.transform.position, this.transform.position) > GunRange);
    }

}
