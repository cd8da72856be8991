using UnityEngine;
using System.Collections;
using UnityEngine.AI; //Needed for the NavMeshAgent component
using System.Collections.Generic;

/// <summary>
/// Default investigation that never leaves by itself.
/// </summary>
public class Zombie_InvestigatingCoroutine : ZombieCoroutineBase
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

    public virtual bool MoveToChase()
    {
        return false;
    }

    public virtual bool MoveToRoaming()
    {
        return false;
    }
}
