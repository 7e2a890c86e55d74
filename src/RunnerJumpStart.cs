/*
 * When the jump-start state exits, casts a ray 10 units down from the runner and places two black
 * and red gizmo marker objects, at the hit point and at the start point.
 */
using UnityEngine;

public class RunnerJumpStart : StateMachineBehaviour {
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        RunnerControll runnerCon = animator.GetComponent<RunnerControll>();
        if (runnerCon == null)
        {
            return;
        }
        RaycastHit hit;
        if (Physics.Raycast(animator.transform.localPosition, -1 * animator.transform.up, out hit, 10.0f))
        {
            GameObject hitObj = new GameObject();
            hitObj.name = "JumpHitObj";
            hitObj.gameObject.transform.localPosition = hit.point;
            hitObj.AddComponent<GizmoObject>();
            hitObj.GetComponent<GizmoObject>().GSize = 0.5f;
            hitObj.GetComponent<GizmoObject>().GColor = Color.black;

            float dist = (animator.transform.localPosition - hit.point).magnitude;
            GameObject jumpObj = new GameObject();
            jumpObj.name = "JumpObj";
            jumpObj.gameObject.transform.localPosition = animator.transform.localPosition;
            jumpObj.AddComponent<GizmoObject>();
            jumpObj.GetComponent<GizmoObject>().GSize = 0.5f;
            jumpObj.GetComponent<GizmoObject>().GColor = Color.red;
            

            // The air animation speed is 1/dist minus 0.4, falling back to plain 1/dist when that
            // would be negative. Example: a distance of 2 gives 0.1, and a distance of 4 gives
            // 0.25 because 0.25 − 0.4 is negative.
            float buffSpeed = 1.0f / dist;
            buffSpeed = buffSpeed - 0.4f;
            if (buffSpeed < 0.0f)
            {
                buffSpeed = 1.0f / dist;
            }
            runnerCon.myAnimator.SetFloat("JumpAirSpeed", buffSpeed);
        }
    }

}
