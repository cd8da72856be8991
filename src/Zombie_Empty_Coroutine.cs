using UnityEngine;
using System.Collections;

/// <summary>
/// Default idle state that never asks to leave.
/// </summary>
public class Zombie_Empty_Coroutine : ZombieCoroutineBase {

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

    public virtual bool MoveToRoaming()
    {
        return false;
    }

}
