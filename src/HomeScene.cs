using UnityEngine;

/// <summary>
/// The home scene: its screen lock, the tutorial arrows and street buttons, the task count of the
/// home tutorial and the popups opened from it.
/// </summary>
public class HomeScene : MonoBehaviour
{
    static HomeScene instance;

    public static HomeScene Instance
    {
        get { return instance; }
    }

    public bool ScreenLock { get; set; }

    void Awake()
    {
        instance = this;
    }

    public bool Check_ScreenLock()
    {
        return ScreenLock;
    }

    public void TutorialSwipe()
    {
    }

    public void Init_TaskCount()
    {
        ItemDB.Get_UserData().Init_TutoTaskCount();
    }

    public bool Check_TutoTaskFinish()
    {
        return ItemDB.Get_UserData().Check_TutoTaskFinish();
    }

    public void Progress_TutoArrowActive(HOME_ROOM room)
    {
    }

    public void Progress_HomeTutoStreetButtonDisable()
    {
    }

    public void Progress_StreetButtonArrowActive(HOME_BT_TYPE type)
    {
    }

    public void Progress_ShowProfilePopup()
    {
    }

    public HomeTaskButtonInfo Get_CurrentTaskButton()
    {
        return null;
    }
}
