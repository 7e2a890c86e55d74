using UnityEngine;

/// <summary>
/// A home task button: a tap runs its task, and it shows a label when its gym stat goes up.
/// </summary>
public class HomeTaskButton : MonoBehaviour
{
    // 작업 ID - 작업 테이블의 키 (헬스장은 GymManager 의 키)
    [SerializeField]
    private int taskID;

    [SerializeField]
    private GameObject gymStatupLabel;

    public void Progress_GymStatupLabel()
    {
        gymStatupLabel.SetActive(true);
    }

    /// <summary>
    /// The button's onClick. A task with no count left or a running cooldown is refused.
    /// </summary>
    public void Button_Task()
    {
        HomeScene.Instance.Get_CurrentTaskButton().myBt = this;
        TaskData task = ItemDB.Get_CharacterDB().taskDatas.Find(data => data.Get_TaskIdx() == taskID);
        if (task.Get_Count() <= 0 || !task.Check_CoolTimeIsDone())
        {
            return;
        }

        task.Set_Count(task.Get_Count() - 1);
        task.Set_CoolTime(TableManager.GetInstance().GetCharTaskData(taskID).fCoolTime);
        if (task.Get_Room() == HOME_ROOM.GYM_ROOM)
        {
            ItemDB.Get_CharacterDB().gymManager.Process_AddGymCount(taskID);
        }
        ItemDB.Get_UserData().Progress_AddTutorialCount();
    }
}
