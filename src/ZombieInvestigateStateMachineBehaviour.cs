/*
 * Starts the investigating coroutine on entering the state, after clearing both exit triggers. It
 * then polls every frame, setting InvestigationFailed when MoveToRoaming is true and
 * PlayerDetected when MoveToChase is true.
 */
using UnityEngine;

public class ZombieInvestigateStateMachineBehaviour : StateMachineBehaviour
{

    public ZombieScript enemyScript
    {
        get;
        set;
    }

    Zombie_InvestigatingCoroutine InvestigatingCoroutine;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        animator.ResetTrigger("InvestigationFailed");

        animator.ResetTrigger("PlayerDetected");

        InvestigatingCoroutine = enemyScript.GetComponent<Zombie_InvestigatingCoroutine>();

        enemyScript.StartCurrentCoroutine(InvestigatingCoroutine.Run());
    }


    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // The two checks are independent, so both triggers can be set in the same frame.
        if (InvestigatingCoroutine.MoveToRoaming())
        {
            animator.SetTrigger("InvestigationFailed");
        }

        if (InvestigatingCoroutine.MoveToChase())
        {
            animator.SetTrigger("PlayerDetected");
        }

    }


}
