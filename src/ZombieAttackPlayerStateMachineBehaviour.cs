/*
 * Binds the attack animator state to the zombie's Zombie_Attacking_Coroutine. Entering the state
 * starts its Run through ZombieScript. Each state update polls the exit checks and sets
 * FailedAttack or PlayerIsDead. Leaving the state unfreezes a living, frozen player. enemyScript
 * must be set before the state is entered.
 */
using UnityEngine;

public class ZombieAttackPlayerStateMachineBehaviour : StateMachineBehaviour
{

    public ZombieScript enemyScript
    {
        get;
        set;
    }

    Zombie_Attacking_Coroutine Attacking_Coroutine;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // Clears triggers left from an earlier pass so they cannot end this state at once.
        animator.ResetTrigger("FailedAttack");
        animator.ResetTrigger("PlayerIsDead");

        Attacking_Coroutine = enemyScript.GetComponent<Zombie_Attacking_Coroutine>();
        enemyScript.StartCurrentCoroutine(Attacking_Coroutine.Run());
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Attacking_Coroutine.MoveToInvestigate())
        {
            animator.SetTrigger("FailedAttack");
        }

        if (Attacking_Coroutine.MoveToRoaming())
        {
            animator.SetTrigger("PlayerIsDead");
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (enemyScript.player.isAlive && enemyScript.player.Freeze)
        {
            enemyScript.player.Freeze = false;
        }
    }
}
