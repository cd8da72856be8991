/*
 * Drives a zombie that has lost direct contact. Run follows the tracked player position while
 * ZombieScript still tracks it, walks to the last tracked position, spins in place using the
 * roaming component's rotation routine, then sets moveToRoaming. Update refreshes the sight and
 * sound counts every frame so that MoveToChase, polled by the investigate state machine behaviour,
 * can send the zombie back to chase. MoveToRoaming ends the investigation once the sequence
 * finishes or the player is dead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI; //Needed for the NavMeshAgent component
using System.Collections.Generic;

public class Zombie01_InvestigatingCoroutine : Zombie_InvestigatingCoroutine
{

    private ZombieScript z_Script;
    private NavMeshAgent nav_agent;
    private Animator animator;

    public RoamingPointsParent Roaming_Points_Parent_Object;

    private Player player;
    private int sight;
    private int sound;

    private int i;

    private bool moveToRoaming;

    public float Investigate_PauseTime = 3f;


    // Use this for initialization
    void Start()
    {
        z_Script = this.GetComponent<ZombieScript>();
        animator = this.GetComponent<Animator>();

        nav_agent = this.GetComponent<NavMeshAgent>();

        this.SetPlayer();

        if(Roaming_Points_Parent_Object == null)
        {
            Roaming_Points_Parent_Object = GameObject.Find("RoamingPoints").GetComponent<RoamingPointsParent>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Looked up again each frame while still null, so a player found later is still picked up.
        this.SetPlayer();

        sight = z_Script.GetSightCheck();
        sound = z_Script.GetSoundCheck();
    }

    private void SetPlayer()
    {
        if (player == null)
        {
            player = GameObject.Find("player").GetComponent<Player>();
        }
    }

    public override IEnumerator Run()
    {
        z_Script.SetActiveCouroutineScript(this);

        z_Script.FasterSpeed();

        moveToRoaming = false;

        // The agent calls that follow need the agent to be on a NavMesh, so Run waits here until
        // it is.
        while (!nav_agent.isOnNavMesh)
        {
            yield return null;
        }

        animator.SetTrigger("H_halt");

        yield return null;

        yield return KeepChasingTrackedPlayer();

        nav_agent.SetDestination(z_Script.playerTrackedPosition); //Just in case there isnt any sighting, but sound detection

        yield return MoveToInvestigatingPoint();

        // Needs a Zombie01_RoamingCoroutine, or a subclass since GetComponent matches derived
        // types, on the same object. Its spin of about 4 s is the look-around at the investigated
        // spot.
        yield return this.GetComponent<Zombie01_RoamingCoroutine>().StopRotateInRoamingPoint();

        // Set only after the whole sequence completes. MoveToRoaming then returns true and the
        // behaviour sets InvestigationFailed.
        moveToRoaming = true;

    }

    protected virtual IEnumerator MoveToInvestigatingPoint()
    {
        nav_agent.isStopped = false;

        animator.SetTrigger("H_halt");

        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("walk"))
        {
            animator.SetTrigger("L_move");

            yield return null;
        }


        while (true)
        {
            // If the agent leaves the NavMesh, the walk ends early as if the zombie had arrived.
            if (!nav_agent.isOnNavMesh)
            {
                yield break;
            }

            // Arrival is checked only after the path is computed, because remainingDistance is not
            // meaningful while pathPending is true.
            if (!nav_agent.pathPending)
            {
                //walk to last seen position
                if (nav_agent.remainingDistance <= nav_agent.stoppingDistance)
                {
                    break;
                }
            }
            yield return null;
        }
    }

    protected virtual IEnumerator KeepChasingTrackedPlayer()
    {
        nav_agent.isStopped = false;

        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("walk"))
        {
            animator.SetTrigger("L_move");

            yield return null;
        }

        // The destination is re-issued every frame so the agent follows the tracked position as it
        // changes.
        while (z_Script.stillTrackingPosition())
        {
            nav_agent.SetDestination(z_Script.playerTrackedPosition);
            yield return null;
        }
    }


    public override bool MoveToChase()
    {
        if (sight >= 1 || sound > 0)
        {
            return true;
        }

        // A zombie that is already chasing hands over its tracked player position, so this one
        // heads for the same point.
        ZombieScript chasingZombie = z_Script.detectedChasingZombie;

        if(chasingZombie != null)
        {
            z_Script.playerTrackedPosition = chasingZombie.playerTrackedPosition;
            return true;
        }

        return false;
    }

    public override bool MoveToRoaming()
    {
        if (!player.isAlive)
        {
            return true;
        }

        return moveToRoaming;
    }

}
