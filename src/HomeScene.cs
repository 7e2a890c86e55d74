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

    [Header("홈 화면")]
    [SerializeField]
    private Transform homeView;

    [SerializeField]
    private HomePortrait homePortrait;

    [SerializeField]
    private ProfilePopup profilePopup;

    // 선택된 작업 버튼
    [SerializeField]
    private HomeTaskButtonInfo currentTaskButton = new HomeTaskButtonInfo();

    [Header("튜토리얼")]
    // 홈 튜토리얼 첫 단계 - 끝나기 전까지만 켠다
    [SerializeField]
    private GameObject homeTutoFirstStep;

    // 방 화살표 - HOME_ROOM 순서 (OFFICE_ROOM 부터)
    [SerializeField]
    private GameObject[] roomTutoArrows;

    // 거리 버튼과 화살표 - HOME_BT_TYPE 순서 (STREET_REINFORCE 부터)
    [SerializeField]
    private UIButton[] streetButtons;
    [SerializeField]
    private GameObject[] streetButtonArrows;

    // 메뉴 각도 - 스와이프마다 다음 메뉴로
    static readonly float[] menuRotations = { HomeDefine.HomeRotation, HomeDefine.StreetRotation, HomeDefine.WorkRotation, HomeDefine.GymRotation };
    int curMenu;

    void Awake()
    {
        instance = this;
        homeTutoFirstStep.SetActive(!ItemDB.Get_UserData().Check_TutoFinishedHome());
    }

    void Start()
    {
        homePortrait.Init_Portrait(ItemDB.Get_CharacterDB());
    }

    void OnDestroy()
    {
        // Progress is saved whenever the home scene is unloaded.
        ItemDB.Progress_Save();
    }

    void Update()
    {
        // 경험치 바는 매 프레임 조금씩 채워진다
        homePortrait.Init_Portrait(ItemDB.Get_CharacterDB());
    }

    public bool Check_ScreenLock()
    {
        return ScreenLock;
    }

    /// <summary>
    /// Turns the home view to the next menu.
    /// </summary>
    public void TutorialSwipe()
    {
        curMenu = (curMenu + 1) % menuRotations.Length;
        homeView.localEulerAngles = new Vector3(0f, menuRotations[curMenu], 0f);
        SoundMgr.Instance.PlayOneShot(SoundMgr.Instance.homeSwipe);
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
        for (int i = 0; i < roomTutoArrows.Length; i++)
        {
            roomTutoArrows[i].SetActive(i + 1 == (int)room);
        }
    }

    public void Progress_HomeTutoStreetButtonDisable()
    {
        for (int i = 0; i < streetButtons.Length; i++)
        {
            streetButtons[i].isEnabled = false;
        }
    }

    /// <summary>
    /// Only the button pointed at can be pressed again.
    /// </summary>
    public void Progress_StreetButtonArrowActive(HOME_BT_TYPE type)
    {
        streetButtons[(int)type - 1].isEnabled = true;
        streetButtonArrows[(int)type - 1].SetActive(true);
    }

    public void Progress_ShowProfilePopup()
    {
        profilePopup.gameObject.SetActive(true);
    }

    public HomeTaskButtonInfo Get_CurrentTaskButton()
    {
        return currentTaskButton;
    }
}
