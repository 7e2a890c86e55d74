using UnityEngine;

/// <summary>
/// The bike rider's state on the course: damage, air, goal and boost, crashes and its start position.
/// Air, goal and boost are the state of the rider's RunnerControll beside it.
/// </summary>
public class RiderControll : MonoBehaviour
{
    [SerializeField]
    float crashTime = 1.5f;

    RunnerControll runner;
    Animator myAnimator;
    Vector3 vecStartPos;
    bool bDamage;

    void Awake()
    {
        runner = GetComponent<RunnerControll>();
        myAnimator = GetComponent<Animator>();
    }

    void Start()
    {
        // 출발 위치: the place the race manager set before the course let the rider go.
        vecStartPos = transform.localPosition;
    }

    /// <summary>
    /// A save point the rider passes becomes its respawn point.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == Defines.StrTag.RespawnObj_Tag)
        {
            runner.SetRespawnObj(other.gameObject);
        }
    }

    public bool Check_IsDamageState()
    {
        return bDamage;
    }

    public bool Check_IsAir()
    {
        return runner.bJump;
    }

    public bool Check_IsGoalIn()
    {
        return runner.GetGoalIn();
    }

    public bool Check_IsBoost()
    {
        return runner.bBoostUP;
    }

    /// <summary>
    /// Falls to the given side: a road wall knocks the bike (crash sound), an obstacle stuns the
    /// rider (stun sound). The rider stays damaged, and stopped, for crashTime seconds.
    /// </summary>
    public void Progress_RiderCrash(RiderCrashSide side, bool roadWall)
    {
        bDamage = true;
        myAnimator.Play("Crash_" + side);
        SoundMgr.Instance.PlayOneShot(roadWall ? SoundMgr.Instance.bikeCrashSound : SoundMgr.Instance.stunSound);
        Invoke("Progress_CrashEnd", crashTime);
    }

    void Progress_CrashEnd()
    {
        bDamage = false;
    }

    public Vector3 Get_StartPos()
    {
        return vecStartPos;
    }
}
