/*
 * Default attack component. Its Run idles forever and both exit checks return false; concrete
 * zombie types override all three.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using System.Collections.Generic;

public class Zombie_Attacking_Coroutine : ZombieCoroutineBase {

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

    public virtual bool MoveToRoaming()
    {
        return false;
    }
}
