/*
 * Trigger sensor on one side of a rider that reports a crash to its RiderControll. It ignores its
 * own hierarchy, gizmo markers, a list of course tags and waypoint-named objects. It also does
 * nothing while the rider is damaged, airborne, finished or boosting, or in tutorial mode. It
 * passes crashSide and whether the hit object is tagged "RoadWall".
 */
using UnityEngine;

public class RiderCrashSensor : MonoBehaviour
{
    [SerializeField]
    private RiderControll riderObj;
    public RiderCrashSide crashSide;

    /// <summary>
    /// The tag and name filter comes first, so course helpers never reach the rider-state checks.
    /// "RoadWall" is not on the list, so walls pass through and are flagged below.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.transform.root != transform.root && other.GetComponent<GizmoObject>() == null
            && other.gameObject.tag != "TrickyTag"
            && other.gameObject.tag != "RespawnObj"
            && other.gameObject.tag != "FieldItem"
            && other.gameObject.tag != "Jump"
            && other.gameObject.tag != "JumpTrigger"
            && other.gameObject.tag != "TutorialTrigger"
            && other.gameObject.tag != "BrakeTrigger"
            && other.gameObject.tag != "NpcCheerPoint"
            && other.gameObject.tag != "RaceRoad"
            && other.gameObject.tag != "WayPoint"
            && other.gameObject.tag != "TransparentCheck"
            && other.gameObject.name.Contains("Waypoint") == false
            && other.gameObject.name.Contains("WayEnterCollider") == false)
        {
            if (riderObj.Check_IsDamageState() || riderObj.Check_IsAir() || riderObj.Check_IsGoalIn())
            {
                return;
            }
            if (riderObj.Check_IsBoost())
            {
                return;
            }
            if (DownHillRider.Instance.Check_GameMode(RIDING_GAME_MODE.TUTORIAL))
            {
                return;
            }
            bool road_wall = false;
            if (other.gameObject.tag == "RoadWall")
            {
                road_wall = true;
            }
            riderObj.Progress_RiderCrash(crashSide, road_wall);      
        }
    }
}
