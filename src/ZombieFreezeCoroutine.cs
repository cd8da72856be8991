using System.Collections;
using UnityEngine;

/// <summary>
/// Default freeze that never ends by itself; a subclass decides when to leave.
/// </summary>
public class ZombieFreezeCoroutine : ZombieCoroutineBase
{

    public virtual IEnumerator Run()
    {
        while (true)
        {
            yield return null;
        }
    }


    public virtual bool ReturnToRoaming()
    {
        return false;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
