using UnityEngine;

/// <summary>
/// Animator state that counts down the "timerHurt" float and rearms it when the state ends.
/// </summary>
public class NotHurtAnymore : StateMachineBehaviour
{
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

        // Lowers the parameter by this frame's time, e.g. 0.5 down to about 0.483 at 60 fps.
        animator.SetFloat("timerHurt", animator.GetFloat("timerHurt") - Time.deltaTime);
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Clearing the trigger and restoring 0.5 lets the next hit start a fresh countdown.
        animator.ResetTrigger("hurtPlayer");
        animator.SetFloat("timerHurt", 0.5f);
    }
}
