/*
 * Chase step of a zombie's behaviour. Run registers with ZombieScript, switches to the faster
 * speed, waits until the agent is on the NavMesh, then loops forever steering toward
 * ZombieScript's tracked player position. The MoveTo methods report when to leave the chase:
 * attack within 2.5 units of a living player; investigate when the zombie neither sees nor hears a
 * living player and is no longer tracking a position; roaming once the player is dead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class Zombie01_ChasePlayerCoroutine : Zombie_Chasing_Coroutine
{
    protected ZombieScript z_Script;
	protected NavMeshAgent nav_agent;
	protected Animator animator;

    float EnterAttackDistance = 2.5f;
    protected Player p_script;

    /// <summary>
    /// Refreshed each Update. MoveToInvestigate treats 0 in both as lost contact.
    /// </summary>
    private int sight;
    private int sound;
	
	// Use this for initialization
	protected void Start () 
	{
		z_Script = GetComponent <ZombieScript>();
        SetPlayer();
        animator = GetComponent<Animator>();
		nav_agent = GetComponent <NavMeshAgent>();
	}

    private void SetPlayer()
    {
        if (p_script == null)
        {
            p_script = GameObject.Find("player").GetComponent<Player>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        SetPlayer();
        sight = z_Script.GetSightCheck();
        sound = z_Script.GetSoundCheck();
    }
	
	public override IEnumerator Run()
    {
        z_Script.SetActiveCouroutineScript(this);

        if (z_Script.GetSightCheck() > 0)
        {
            z_Script.animator.SetTrigger("H_chase");
        }
        else
        {
            z_Script.animator.SetTrigger("H_halt");
        }

        z_Script.FasterSpeed();
        // Both waits keep isStopped and SetDestination from being used before the agent stands on
        // the NavMesh.
        while (!nav_agent.isOnNavMesh)
        {
            yield return null;
        }

        nav_agent.isStopped = false;
        animator.SetTrigger("L_move");
        yield return null;

		while(!nav_agent.isOnNavMesh)
		{
			yield return null;
		}
		// moves towards the player

		while (true)
        {
            if (z_Script.GetSightCheck() > 0)
            {
                z_Script.animator.SetTrigger("H_chase");
            }

            // A new path is requested only when the tracked position has changed, so the agent
            // keeps its current path otherwise.
            if(nav_agent.destination != z_Script.playerTrackedPosition)
            {

                nav_agent.SetDestination(z_Script.playerTrackedPosition);
            }

            if (nav_agent.isStopped)
            {
                nav_agent.isStopped = false;
            }
            yield return null;
        }
	}



    /// <summary>
    /// True when the vertical gap is under 0.55 units; a gap of 0.4 counts as the same height and
    /// 0.6 does not.
    /// </summary>
    public bool PlayerZombieSameHeight()
    {
        return Mathf.Abs(p_script.transform.position.y - transform.position.y) < 0.55f;
    }

    public override bool MoveToInvestigate()
    {
        if (sight == 0 && sound == 0 
            && !z_Script.stillTrackingPosition()
            && p_script != null
            && p_script.isAlive)
        {
            return true;
        }
        return false;
    }

	public override bool MoveToAttack()
	{
		if(z_Script.GetPlayerEnemyDistance() <= EnterAttackDistance 
            && p_script != null 
            && p_script.isAlive)
		{
			return true;
		}
		return false;
	}

    public override bool MoveToRoaming()
    {
        if(p_script != null && !p_script.isAlive)
        {
            return true;
        }
        return false;
    }
}
