/*
 * Links the chase animator state to the zombie's Zombie_Chasing_Coroutine. On entry it clears
 * stale exit triggers and starts Run through ZombieScript. Each update then polls the investigate,
 * attack and roaming checks and sets the matching trigger. The checks are independent, so more
 * than one trigger can be set in the same frame.
 */
using UnityEngine;

public class ZombieChasePlayerStateMachineBehaviour : StateMachineBehaviour
{

    public ZombieScript enemyScript
    {
        get;
        set;
    }

    Zombie_Chasing_Coroutine Chasing_Coroutine;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        animator.ResetTrigger("LostPlayerChase");

        animator.ResetTrigger("PlayerIsDead");

        animator.ResetTrigger("PlayerInAttackRange");

        Chasing_Coroutine = enemyScript.GetComponent<Zombie_Chasing_Coroutine>();
        enemyScript.StartCurrentCoroutine(Chasing_Coroutine.Run());
    }


    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Chasing_Coroutine.MoveToInvestigate())
        {
            animator.SetTrigger("LostPlayerChase");
        }

        if (Chasing_Coroutine.MoveToAttack())
        {
            animator.SetTrigger("PlayerInAttackRange");
        }

        if (Chasing_Coroutine.MoveToRoaming())
        {
            animator.SetTrigger("PlayerIsDead");
        }
    }


}
