/*
 * Animator state that parks a zombie. On entry it stops all coroutines on ZombieScript and starts
 * the empty coroutine's endless Run. Each update sets EnableFSM once MoveToRoaming reports that
 * the zombie is alive and playing and that the game has started.
 */
using UnityEngine;

public class ZombieEmptyStateMachineBehaviour : StateMachineBehaviour
{

    public ZombieScript enemyScript
    {
        get;
        set;
    }

    Zombie_Empty_Coroutine Empty_Coroutine;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        animator.ResetTrigger("EnableFSM");

        // Stops every coroutine on ZombieScript, not only the current one, before the idle Run
        // starts.
        enemyScript.StopAllCoroutines();
        Empty_Coroutine = enemyScript.GetComponent<Zombie_Empty_Coroutine>();
        enemyScript.StartCurrentCoroutine(Empty_Coroutine.Run());
    }


    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Empty_Coroutine.MoveToRoaming())
        {
            animator.SetTrigger("EnableFSM");
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }


    public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

}
