/*
 * Runs the freeze coroutine while the animator is in the freeze state, and sets Normal once
 * ReturnToRoaming reports the zombie is no longer frozen. Normal is cleared on entry so a stale
 * trigger cannot end the state early.
 */
using UnityEngine;

public class ZombieFreezeStateMachineBehaviour : StateMachineBehaviour
{

    public ZombieScript enemyScript
    {
        get;
        set;
    }

    ZombieFreezeCoroutine FreezeCoroutine;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.ResetTrigger("Normal");

        FreezeCoroutine = enemyScript.GetComponent<ZombieFreezeCoroutine>();

        enemyScript.StartCurrentCoroutine(FreezeCoroutine.Run());
    }


    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        if (FreezeCoroutine.ReturnToRoaming())
        {
            animator.SetTrigger("Normal");

        }

    }

}
