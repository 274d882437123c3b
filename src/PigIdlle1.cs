/*
 * Animator state behaviour that resets the IdleTime parameter on entering the state and adds each
 * frame's deltaTime while in it, so IdleTime holds seconds spent there.
 */
using UnityEngine;

public class PigIdlle1 : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);

        animator.SetFloat("IdleTime", 0);
    }
    
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);

        animator.SetFloat("IdleTime", animator.GetFloat("IdleTime") + Time.deltaTime);
    }
}
