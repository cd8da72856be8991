using UnityEngine;
using System.Collections;
using UnityEngine.AI; //Needed for the NavMeshAgent component
using System.Collections.Generic;

/// <summary>
/// Default patrol that never detects the player.
/// </summary>
public class Zombie_Roaming_Coroutine : ZombieCoroutineBase
{

    public virtual IEnumerator Run()
    {
        while (true)
        {
            yield return null;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }


    public virtual bool MoveToChase()
    {
        return false;
    }


}
