/*
 * While frozen, the zombie is set to faster speed, and each frame any animator layer that is not
 * in Idle gets a halt trigger, so attacks and walking stay cancelled. ReturnToRoaming only reports
 * whether ZombieScript.isFrozen has cleared, and the freeze state machine behaviour polls it every
 * frame. GetNearestZombie is a helper that finds the closest other living, active zombie.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using System.Collections.Generic;


public class Zombie01_FreezeCoroutine : ZombieFreezeCoroutine
{

    protected ZombieScript z_Script;
    protected NavMeshAgent nav_agent;
    protected Animator animator;

    // Use this for initialization
    void Start()
    {
        z_Script = this.GetComponent<ZombieScript>();
        animator = this.GetComponent<Animator>();

        nav_agent = this.GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override IEnumerator Run()
    {
        z_Script.SetActiveCouroutineScript(this);

        z_Script.FasterSpeed();

        while (true)
        {
            // Layer 1 is paired with the H_ triggers and layer 0 with the L_ triggers. A trigger
            // is set again every frame until its layer reaches Idle.
            if (!animator.GetCurrentAnimatorStateInfo(1).IsName("Idle"))
            {
                animator.SetTrigger("H_halt"); //Cancel attack;

            }
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                animator.SetTrigger("L_halt");
            }
            yield return null;
        }
    }

    public override bool ReturnToRoaming()
    {
        if (!z_Script.isFrozen)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Needs an object named "zombies". Scans its direct children, skipping any without
    /// ZombieScript, dead ones, this zombie and inactive ones, and keeps the nearest. For example,
    /// children at 5 m and 3 m give the 3 m one. Returns null when none qualify.
    /// </summary>
    protected virtual ZombieScript GetNearestZombie()
    {
        GameObject zombieParent = GameObject.Find("zombies");

        int childrenCnt = zombieParent.transform.childCount;

        Transform closest = null;
        float dist = Mathf.Infinity;

        for (int i = 0; i < childrenCnt; i++)
        {
            Transform child = zombieParent.transform.GetChild(i);
            ZombieScript childScript = child.gameObject.GetComponent<ZombieScript>();

            if (childScript == null || !childScript.isAlive)
            {
                continue;
            }

            if (child == this.transform)
            {
                continue;
            }

            if (!child.gameObject.active)
            {
                continue;
            }

            float newDistance = Vector3.Distance(this.transform.position, child.position);

            if (closest == null || newDistance < dist)
            {
                closest = child;
                dist = newDistance;
            }
        }

        if (closest != null)
        {
            return closest.gameObject.GetComponent<ZombieScript>();
        }
        return null;
    }



}
