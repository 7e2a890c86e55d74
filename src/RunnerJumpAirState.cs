/*
 * Animator state behaviour for the jump-air state. It caches the RunnerControll on entry, ends the
 * jump when the runner touches ground, and resets JumpAirSpeed to 1 on exit.
 */
using UnityEngine;

public class RunnerJumpAirState : StateMachineBehaviour
{
    RunnerControll runnerControl;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        runnerControl = animator.GetComponent<RunnerControll>();
    }


    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(runnerControl == null)
        {
            return;
        }
        // On landing, clearing bJump stops Update's downward pull and allows another jump.
        // InitUpVelocity drops leftover vertical speed.
        if (runnerControl.Check_IsGround() == true)
        {
            runnerControl.bJump = false;
            runnerControl.myAnimator.SetBool("IsJump", runnerControl.bJump);
            runnerControl.InitUpVelocity();
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        RunnerControll runnerCon = animator.GetComponent<RunnerControll>();
        if (runnerCon == null)
        {
            return;
        }
        runnerCon.myAnimator.SetFloat("JumpAirSpeed", 1.0f);
    }

}
