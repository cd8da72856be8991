/*
 * Starts the roaming coroutine on entry and sets PlayerDetected whenever MoveToChase reports
 * sight, sound or another chasing zombie. No trigger is reset on entry here.
 */
using UnityEngine;

public class ZombieRoamingStateMachineBehaviour : StateMachineBehaviour
{

    public ZombieScript enemyScript
    {
        get;
        set;
    }

    Zombie_Roaming_Coroutine Roaming_Coroutine;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        Roaming_Coroutine = enemyScript.GetComponent<Zombie_Roaming_Coroutine>();

        enemyScript.StartCurrentCoroutine(Roaming_Coroutine.Run());
    }


    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Roaming_Coroutine.MoveToChase())
        {
            animator.SetTrigger("PlayerDetected");
        }

    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
