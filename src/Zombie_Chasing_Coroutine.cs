using UnityEngine;
using System.Collections;
using UnityEngine.AI; //Needed for the NavMeshAgent component
using System.Collections.Generic;

/// <summary>
/// Default chase that never requests a transition; subclasses supply the real checks.
/// </summary>
public class Zombie_Chasing_Coroutine : ZombieCoroutineBase
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public virtual IEnumerator Run()
    {
        while (true)
        {
            yield return null;
        }
    }

    public virtual bool MoveToInvestigate()
    {
        return false;
    }

    public virtual bool MoveToAttack()
    {
        return false;
    }

    public virtual bool MoveToRoaming()
    {
        return false;
    }
}
