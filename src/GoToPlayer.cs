/*
 * On every update of its animator state, moves the boss one step toward the player.
 */
using UnityEngine;

public class GoToPlayer : StateMachineBehaviour
{
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<Boss>().AdvanceTowardPlayer();
    }

}
