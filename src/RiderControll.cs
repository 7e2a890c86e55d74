using UnityEngine;

/// <summary>
/// The bike rider's state on the course: damage, air, goal and boost, crashes and its start position.
/// </summary>
public class RiderControll : MonoBehaviour
{
    public bool Check_IsDamageState()
    {
        return false;
    }

    public bool Check_IsAir()
    {
        return false;
    }

    public bool Check_IsGoalIn()
    {
        return false;
    }

    public bool Check_IsBoost()
    {
        return false;
    }

    public void Progress_RiderCrash(RiderCrashSide side, bool roadWall)
    {
    }

    public Vector3 Get_StartPos()
    {
        return Vector3.zero;
    }
}
