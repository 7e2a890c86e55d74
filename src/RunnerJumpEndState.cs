/*
 * Fires the ride-jump-end effect on the animator's object whenever the jump-end state starts.
 */
using UnityEngine;

public class RunnerJumpEndState : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        EffectMgr.GetInstance().FireEffect(EffectMgr.EFFECT_TYPE.PLAYSCENE_RIDE_JUMP_END, animator.gameObject, Vector3.zero);
    }
}
