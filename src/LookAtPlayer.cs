/*
 * Keeps the boss facing the player on entry and on each update of its state. It also picks the
 * next move: within detection range it sets Reach and Attack1, and otherwise Walk. Each time it
 * clears the triggers of the other choice.
 */
using UnityEngine;

public class LookAtPlayer : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<Boss>().LookAtPlayer();
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        //Reset and change status
        animator.GetComponent<Boss>().LookAtPlayer();
        if (animator.GetComponent<Boss>().DetectPlayerOnDistance())
        {
            animator.SetTrigger("Reach");
            animator.SetTrigger("Attack1");
            animator.ResetTrigger("Walk");
        }
        else
        {
            animator.SetTrigger("Walk");
            animator.ResetTrigger("Reach");
            animator.ResetTrigger("Attack1");

        }
    }

    /// <summary>
    /// Clearing all three on exit stops a trigger set here from firing a later transition.
    /// </summary>
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.ResetTrigger("Reach");
        animator.ResetTrigger("Attack1");
        animator.ResetTrigger("Walk");
    }

}
