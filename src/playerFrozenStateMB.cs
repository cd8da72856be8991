/*
 * Animator state behaviour whose enter and exit overrides are empty, so the state runs with no
 * extra work.
 */
using UnityEngine;

public class playerFrozenStateMB : StateMachineBehaviour
{

    override public void OnStateEnter(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {
      
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo animatorStateInfo, int layerIndex)
    {

    }

}
