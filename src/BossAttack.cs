/*
 * Declares an animator state behaviour whose enter and exit hooks are both empty.
 */
using UnityEngine;

public class BossAttack : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
