/*
 * Attack step of a zombie's behaviour. Run registers with ZombieScript, freezes the player, stops
 * the agent and plays the attack animation. DoAttackAction then faces the player, plays the second
 * audio clip, waits AttackTime and kills the player. AttackComplete, set at the end, is checked by
 * MoveToRoaming together with the player being dead or an unfrozen ghost.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class Zombie01_Attacking_Coroutine : Zombie_Attacking_Coroutine
{
    protected ZombieScript z_Script;
    protected NavMeshAgent nav_agent;
    protected Animator animator;

    protected Player player;
    protected AudioSource _audio;

    bool AttackComplete;
    public float AttackTime = 1.5f;

    bool attackfailed = false;

    // Use this for initialization
    void Start()
    {
        z_Script = GetComponent<ZombieScript>();
        animator = GetComponent<Animator>();
        nav_agent = GetComponent<NavMeshAgent>();
        _audio = GetComponent<AudioSource>();
        SetPlayer();
    }

    // Update is called once per frame
    void Update()
    {
        SetPlayer();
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
        print(string.Empty);
        z_Script.SetActiveCouroutineScript(this);
        AttackComplete = false;

        if (player.isGhost)
        {
            yield return null;
        }
        // A frozen player can't use a teleport point, since TeleportPoint checks Freeze.
        player.Freeze = true;

        animator.SetTrigger("L_halt");
        nav_agent.isStopped = true;
        yield return null;

        animator.SetTrigger("H_attack");
        yield return null;
        yield return DoAttackAction();
        AttackComplete = true;
    }

    protected IEnumerator DoAttackAction()
    {
        // Looks at a point 2 units above the player's position.
        transform.LookAt(player.gameObject.transform.position + new Vector3(0, 2, 0));
        yield return null;
        _audio.clip = z_Script.AudioClips[1];
        _audio.Play();

        yield return new WaitForSeconds(AttackTime);

        animator.SetTrigger("H_halt");
        yield return null;
        // Freeze is released only after the kill, so the player stays held for the whole
        // AttackTime, 1.5 seconds by default.
        player.KillPLayer();
        player.Freeze = false;
        _audio.Stop();
        AttackComplete = true;
    }

    /// <summary>
    /// Returns the point 2 units from the victim toward this zombie. A victim at the origin with
    /// the zombie at (6,0,0) gives (2,0,0).
    /// </summary>
    Vector3 getAttackPosition(Transform victim)
    {
        return victim.position + 2 * (transform.position - victim.position).normalized;
    }

    public override bool MoveToRoaming()
    {
        if (AttackComplete || !player.isAlive || (player.isGhost && (!player.Freeze)))
        {
            return true;
        }
        return false;
    }
    public override bool MoveToInvestigate()
    {
        return attackfailed;
    }
}
