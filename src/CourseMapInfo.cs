using UnityEngine;

/// <summary>
/// The course: GameStart sets the riders going, and its goal trigger brings a rider home.
/// </summary>
public class CourseMapInfo : MonoBehaviour
{
    public void GameStart()
    {
        foreach (PlayerRaceData playerData in DownHillRider.Instance.GetPlayerDataList())
        {
            playerData.GetRunner.gameObject.SetActive(true);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        RunnerControll runner = other.GetComponent<RunnerControll>();
        if (runner != null)
        {
            runner.Progress_GoalIn();
        }
    }
}
