using DG.Tweening;
using DownHillMasters;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayUIManager : MonoBehaviour
{
    #region INEXPECTOR
    [Header("UI 관리 스크립트")]
    private static PlayUIManager instance = null;
    private DownHillRider downHillRider;

    /// <summary>
    /// One copy of this prefab is made per rider and parented under this object, so it needs a
    /// PlayerUI component on its root.
    /// </summary>
    [SerializeField] private GameObject playerUIPrefab;
    /// <summary>
    /// Restarted from its beginning by Button_ReStart and Button_GoHome just before the scene
    /// change starts.
    /// </summary>
    [SerializeField] private TweenAlpha fadeTexture;
    public GameObject trafficLightPanel;
    #endregion

    #region VARIABLES
    /// <summary>
    /// Written only by GamePause; Check_IsPause exposes it.
    /// </summary>
    private bool bPause = false;
    /// <summary>
    /// Counts distinct finishers in goal-in order: the first new finisher makes it 1, the second 2,
    /// and so on. Nothing in this class resets it.
    /// </summary>
    private int iResultRankIdx = 0;
    private AudioSource bgm1;
    private AudioSource bgm2;
    /// <summary>
    /// Holds the scheduled result coroutine. Once it is non-null, both Pve4PlayerModeAIRetire and
    /// ViewResultUIPlayer skip scheduling, so the race result is shown at most once through these
    /// paths.
    /// </summary>
    private IEnumerator result;

    public GameObject popupMenu;

    /// <summary>
    /// Index i belongs to rider i, which is PlayerNum minus one throughout this class.
    /// </summary>
    private List<PlayerUI> playerUIList = new List<PlayerUI>();
    /// <summary>
    /// Keyed by the result rank's integer value. UpdatePlayerRankUI keeps the first player that
    /// claims a rank and ignores later claims.
    /// </summary>
    public Dictionary<int, PlayerNum> dicPlayerRank = new Dictionary<int, PlayerNum>();
    /// <summary>
    /// Higher weight means a better place in UpdateRank. SetRecordRankWeight only overwrites keys
    /// that already exist and never adds one.
    /// </summary>
    public Dictionary<PlayerNum, double> dicRaceRankWeight = new Dictionary<PlayerNum, double>();
    /// <summary>
    /// Scratch lists that UpdateRank clears and rebuilds on every call.
    /// </summary>
    private List<double> listDist = new List<double>();
    private List<int> listRank = new List<int>();
    /// <summary>
    /// Players whose goal-in has already been handled, so a repeated goal-in for the same player
    /// does not take a second place.
    /// </summary>
    private List<PlayerNum> goalInList = new List<PlayerNum>();

    public RGSK.OpponentControl aiOpponentControl;
    #endregion

    public static PlayUIManager Instance
    {
        get
        {
            return instance;
        }
    }

    #region UNITY_FUNC

    void Awake()
    {
        instance = this;
        downHillRider = FindObjectOfType<DownHillRider>();
        // The remaining calls run here in Awake, so they come before this component's Start and
        // before any Update.
        Application.targetFrameRate = 60;

        ItemDB.Set_Load();
        TableManager.GetInstance();
        ItemDB.Get_Instance();
        ItemDB.Init_CharBasicDataInsert();

        dicPlayerRank.Clear();

    }

    void Start()
    {
        // ESC opens the pause menu. Button_PopupPauseMenu and Button_Return swap this handler back
        // and forth, so ESC toggles the menu.
        InputManager.Instance().Init_ESCAction(Button_PopupPauseMenu);
    }
    void OnDestroy()
    {
        ItemDB.Progress_Save();
        // Passing null removes the ESC handler, so nothing keeps calling into this destroyed
        // object.
        InputManager.Instance().Init_ESCAction(null);
    }
    void Update()
    {
        // In multiplayer, each rider's skill input is polled under its own player number. Other
        // modes poll one shared character's skill manager.
        if (DownHillRider.Instance.Get_GameMode() == RIDING_GAME_MODE.MULTY_GAME)
        {
            for (int i = 0; i < DownHillRider.Instance.GetPlayerDataList().Count; ++i)
            {
                PlayerRaceData rider = DownHillRider.Instance.GetPlayerDataList()[i];
                rider.skillManager.UpdateSkillInputMultyPlay(rider.Get_PlayerNum());
            }
        }
        else
        {
            ItemDB.Get_CharacterDB().skillManager.UpdateSkillInput();
        }

        // Runs every frame. UpdateRank returns at once outside the ranking modes.
        UpdateRank();

    }
    #endregion

    public void Init_PlayUI()
    {
        // Order matters: SetModeUI reads playerUIList[0], so the panels have to be created first.
        this.Init_GameUIBarsInfoList(downHillRider.GetRiderCount());
        Set_BGM();
        SetModeUI();

        if (DownHillRider.Instance.Get_GameMode() != RIDING_GAME_MODE.TUTORIAL)
        {
            GameObject tutorialTrigger = GameObject.Find("TutorialTrigger");
            if (tutorialTrigger != null)
            {
                tutorialTrigger.SetActive(false);
            }
        }
    }

    private void Set_BGM()
    {
        // Random.Range with int bounds excludes the maximum, so this gives 1 to 100. Values up to
        // 50 pick the first track, which makes an even split. The second branch is taken whenever
        // the first is not.
        int random = UnityEngine.Random.Range(0, 100) + 1;

        bgm1 = GameObject.Find("AudioBGM").GetComponent<AudioSource>();
        bgm2 = GameObject.Find("AudioBGM2").GetComponent<AudioSource>();

        if (random <= 50)
        {
            bgm1.gameObject.SetActive(true);
            bgm2.gameObject.SetActive(false);
        }
        else if (random > 50)
        {
            bgm1.gameObject.SetActive(false);
            bgm2.gameObject.SetActive(true);
        }

    }

    #region INIT_PLAYUIBARS_FUNC
    public void Init_GameUIBarsInfoList(int iPlayerCount)
    {
        // Each call instantiates a new set of panels and appends them to playerUIList.
        Init_PlayerUISetting();

        UIPanelsSetActive(playerUIList, true);
        Init_PlayersUIPanelPosition(playerUIList, iPlayerCount); //PlayerUIPanel 위치 조정
    }


    private void Init_PlayerUISetting()
    {
        for (int i = 0; i < DownHillRider.Instance.GetRiderCount(); ++i)
        {

            // Panels are created from the rider count of DownHillRider.Instance, while their
            // layout uses the count passed to Init_GameUIBarsInfoList.
            PlayerUI playerUI = Instantiate(playerUIPrefab).GetComponent<PlayerUI>();
            playerUIList.Add(playerUI);

            //UI 관련 컴포넌트가 붙어있는 오브젝트를 UI 캔버스의 자식 오브젝트로 설정
            playerUI.transform.parent = this.transform;

            //UI 관련 컴포넌트가 붙어있는 오브젝트의 localPosition, localScale 값을 0, 1로 설정
            playerUI.transform.localPosition = Vector3.zero;
            playerUI.transform.localScale = Vector3.one;
            //플레이어 접근 요청
            playerUI.id = i;
            // A panel whose rider has no data still exists, keeps its id and stays without a
            // player.
            if (DownHillRider.Instance.GetPlayerData(i) != null)
            {
                playerUI.SetPlayer(DownHillRider.Instance.GetPlayerData(i));
            }

        }
    }
    #endregion

    private void UIPanelsSetActive(List<PlayerUI> panels, bool active)
    {
        for (int iPanels = 0; iPanels < panels.Count; ++iPanels)
        {
            panels[iPanels].gameObject.SetActive(active);
        }
    }

    private void Init_PlayersUIPanelPosition(List<PlayerUI> panels, int iPlayerCount)
    {
        // A single rider gets one centred panel at full scale.
        if (iPlayerCount == 1)
        {
            panels[0].gameObject.transform.localPosition = Vector3.zero;
            panels[0].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            // Otherwise four panels are laid out at half scale, one at each offset (±480, ±270)
            // around the parent's centre. Panel index is the PlayerNum value minus one.
            Vector3 scale = new Vector3(0.5f, 0.5f, 0.5f);

            panels[(int)PlayerNum.Player_1P - 1].gameObject.transform.localPosition = new Vector3(-480f, 270f, 0); //왼쪽 위
            panels[(int)PlayerNum.Player_1P - 1].gameObject.transform.localScale = scale;

            panels[(int)PlayerNum.Player_2P - 1].gameObject.transform.localPosition = new Vector3(480f, 270f, 0); //오른쪽 위
            panels[(int)PlayerNum.Player_2P - 1].gameObject.transform.localScale = scale;

            panels[(int)PlayerNum.Player_3P - 1].gameObject.transform.localPosition = new Vector3(-480f, -270f, 0); //왼쪽 아래
            panels[(int)PlayerNum.Player_3P - 1].gameObject.transform.localScale = scale;

            panels[(int)PlayerNum.Player_4P - 1].gameObject.transform.localPosition = new Vector3(480f, -270f, 0); //오른쪽 아래
            panels[(int)PlayerNum.Player_4P - 1].gameObject.transform.localScale = scale;
        }
    }
    public PlayerUI Get_PlayerUI(int key)
    {
        // An out-of-range key falls back to the first panel. If the list is empty, that fallback
        // throws as well.
        try
        {
            return playerUIList[key];

        }
        catch
        {
            return playerUIList[0];
        }
    }
    public PlayerUI Get_PlayerUI(PlayerNum playerNum)
    {
        try
        {
            return playerUIList[(int)playerNum - 1];

        }
        catch
        {
            return playerUIList[0];
        }
    }
    #region BUTTON_FUNC
    public void BackTitleScene()
    {
        StartCoroutine(GoTitleScene());
    }

    //타이틀 씬으로 이동
    private IEnumerator GoTitleScene()
    {
        // Unpausing first restores Time.timeScale to 1 before the race objects, ghost data and
        // cameras are destroyed and the title scene loads.
        GamePause(false);
        downHillRider.GhostSaveObjMgr.ClearGhostData();
        downHillRider.DestroyPlayerObject();
        downHillRider.DestroyGameStruct();

        CameraMgr.Instance.DestroyAllCamera();

        SceneManager.LoadScene(KeyEnum.GetKeyValue(KEY_SCENE_LIST.KEY_TITLE_SCENE));
        yield return null;
    }
    #endregion
    public void SetSpeedLabel(PlayerNum playerNum, int speed)
    {
        // The panel index is the player number minus one, the same mapping the other per-player
        // methods use.
        playerUIList[(int)playerNum - 1].UpdateSpeedLabel(speed);
    }

    public void PlayTrafficEffect()
    {
        StartCoroutine(StartPlayTrafficEffect());
    }

    public void Progress_TutorialUIActive()
    {
        int playerCount = downHillRider.GetRiderCount();
        for (int playerIndex = 0; playerIndex < playerCount; ++playerIndex)
        {
            playerUIList[playerIndex].gameObject.SetActive(true);
        }
    }

    private IEnumerator StartPlayTrafficEffect()
    {
        int playerCount = downHillRider.GetRiderCount();
        // Every panel is hidden, and then only the first rider-count panels are shown again.
        for (int index = 0; index < playerUIList.Count; ++index)
        {
            playerUIList[index].gameObject.SetActive(false);
        }
        for (int playerIndex = 0; playerIndex < playerCount; ++playerIndex)
        {
            playerUIList[playerIndex].gameObject.SetActive(true);
        }

        int itemKey = ItemDB.Get_CharacterDB().usePassiveItem;
        // With a passive item equipped, the first panel shows it for one second and hides it for
        // one second. The countdown then starts after 2.8 s in total, or after 0.8 s with no item.
        // These waits run in scaled time.
        if (itemKey != 0)
        {
            yield return new WaitForSeconds(1f);
            playerUIList[0].Progress_UsePassiveItem();

            yield return new WaitForSeconds(1f);
            playerUIList[0].Progress_PassiveNotShow();
        }
        yield return new WaitForSeconds(0.8f);

        trafficLightPanel.SetActive(true);
        TraffocCountMgr trafficCountMgr = trafficLightPanel.GetComponent<TraffocCountMgr>();
        trafficCountMgr.Progress_CountDownStart();
    }

    public void EndTrafficGameGo()
    {
        FindObjectOfType<CourseMapInfo>().GameStart();
        // Once the race is in the riding state, GamePause(false) restarts the race stopwatch on
        // resume.
        downHillRider.Set_RacingStateChange(RacingState.Raicng_Riding);
    }

    //경과시간을 타이머에 표시.
    public void UpdateRaceTimer(int iPlayerCount, long timer)
    {
        // Nothing is drawn before the panels exist.
        if (playerUIList.Count == 0)
        {
            return;
        }
        // 출력을 위해 ms를 시, 분, 초, ms로 변환합니다.
        long minutes = 0;
        long seconds = 0;
        long hundredths = 0;
        long totalSeconds = timer / 1000;

        // The parts come out as whole minutes, seconds and hundredths of a second. Example: 83450
        // ms gives "01:23:45". The first field wraps back to 0 after each hour.
        minutes = (totalSeconds % (60 * 60)) / 60;
        seconds = (totalSeconds % (60 * 60)) % 60;
        hundredths = timer % 1000;
        hundredths /= 10;

        //출력할 문자열 생성
        string timerText = string.Format("{0:D2}", minutes) +
                            ":" +
                            string.Format("{0:D2}", seconds) +
                            ":" +
                             string.Format("{0:D2}", hundredths);

        //텍스트에 타이머 표시
        for (int playerIndex = 0; playerIndex < playerUIList.Count; ++playerIndex)
        {
            // Panels whose owner has finished are skipped, so their timer stays at the last value
            // written.
            if (!playerUIList[playerIndex].Check_OwnerGoalIn())
            {
                playerUIList[playerIndex].SetTimer(timerText);
            }
        }
    }

    public void Progress_PlayerRaceGoalInUI(PlayerNum playerNum, int bodyId, bool player, ResultRank raceRank)
    {
        if (player)
        {
            // The world clear is reported, and the beaten boss kept, only for a first-place finish
            // by the player in the world grand prix.
            if (raceRank == ResultRank.Rank_1ST && GameStruct.Instance.Check_GameMode(RIDING_GAME_MODE.WORLD_GRAND_PRIX))
            {
                // The reported time is read from downHillRider's result time at the moment this
                // runs.
                SocialReportInfo.Progress_WorldClearReport(downHillRider.CallGetResultTime(),
                                                           GameStruct.Instance.woldIndex);
                ItemDB.Get_CharacterDB().lastClearBossKey = GlobalDataManager.GetInstance().iEnemyCharIdx;
            }

            // In free mode, the player's record is set here and again for each panel in
            // Progress_RaceGoalInUI.
            if (GameStruct.Instance.Check_GameMode(RIDING_GAME_MODE.FREE_MODE))
            {
                ItemDB.Get_CharacterDB().Set_FreeModeRecord(downHillRider.CallGetResultTime());
            }
        }

        Progress_RaceGoalInUI(playerNum, bodyId);
    }

    //골인에 대한 UI처리.
    public void Progress_RaceGoalInUI(PlayerNum playerNum, int typeID)
    {
        //레이스타임 : 밀리초데이터.
        long resultTime = downHillRider.CallGetResultTime();

        //레이스타임 : 출력을 위해 ms를 시, 분, 초, ms로 변환.
        long minutes = 0;
        long seconds = 0;
        long hundredths = 0;

        // Same conversion as UpdateRaceTimer. Example: 125678 ms gives 125 s, which is 2 minutes,
        // 5 seconds and 678/10 = 67, so the text is "02:05:67".
        long totalSeconds = resultTime / 1000;

        minutes = (totalSeconds % (60 * 60)) / 60;
        seconds = (totalSeconds % (60 * 60)) % 60;
        hundredths = resultTime % 1000;
        hundredths /= 10;

        string timerText = string.Format("{0:D2}:{1:D2}:{2:D2}", minutes, seconds, hundredths);

        if (downHillRider.Check_GameMode(RIDING_GAME_MODE.PVE_4PLAYER))
        {
            // Only the three listed characters store a chapter best time. This happens before the
            // duplicate check, so a repeated goal-in for these characters writes again.
            switch ((KEY_CHARACTER_LIST)typeID)
            {
                case KEY_CHARACTER_LIST.KEY_CHARACTER_STEVE:
                case KEY_CHARACTER_LIST.KEY_CHARACTER_MARIE:
                case KEY_CHARACTER_LIST.KEY_CHARACTER_DEVITO:
                    ItemDB.Get_CharacterDB().chapterDataContainer.Set_ChapterBestTime(GameStruct.Instance.chapterIndex, resultTime);
                    break;
            }
        }

        bool isSamePlayer = false;

        // Linear scan of the players already handled. Any match ends the method before a rank
        // index is used.
        for (int i = 0; i < goalInList.Count; ++i)
        {
            if (goalInList[i] == playerNum)
            {
                isSamePlayer = true;
            }
        }

        if (isSamePlayer)
        {
            return;
        }

        goalInList.Add(playerNum);
        //골인 순서대로 INDEX를 만들어줌.
        iResultRankIdx++;

        //UI에 표시.
        for (int j = 0; j < playerUIList.Count; ++j)
        {
            // Failures are swallowed one panel at a time, so a panel without a result UI does not
            // stop the others from getting the row.
            try
            {
                ResultUI resultUI = playerUIList[j].Get_ResultUI;
                if (GameStruct.Instance.Check_GameMode(RIDING_GAME_MODE.FREE_MODE))
                {
                    ItemDB.Get_CharacterDB().Set_FreeModeRecord(downHillRider.CallGetResultTime());
                }
                // The first argument is the zero-based row for this finisher and the third is its
                // one-based place. Example: the second new finisher fills row 1 with place 2 on
                // every panel.
                resultUI.Get_ResultPanel().Init_RiderResultData(iResultRankIdx - 1, playerNum, iResultRankIdx, timerText, typeID);
            }
            catch
            {
            }
        }
    }

    public void Pve4PlayerModeAIRetire()
    {
        // Shares the result field with ViewResultUIPlayer, so only the first caller schedules the
        // result display.
        if (result == null)
        {
            result = Call_ViewResult(10f);
            StartCoroutine(result);
        }
    }
    #region CONTROL_RESULT_FUNCTION

    public void Progress_ShowRaceResult()
    {
        // Relies on Set_BGM having run, since both sources are only looked up there.
        bgm1.gameObject.SetActive(false);
        bgm2.gameObject.SetActive(false);

        for (int i = 0; i < playerUIList.Count; ++i)
        {
            playerUIList[i].Progress_ShowRaceResult();
        }
    }

    public void ViewResultUIPlayer(PlayerNum playerNum)
    {
        // The tutorial shows the popup at once and never schedules the delayed result. World grand
        // prix does neither here.
        if (DownHillRider.Instance.Check_GameMode(RIDING_GAME_MODE.TUTORIAL))
        {
            playerUIList[(int)playerNum - 1].ShowPopUpResult();
            return;
        }
        if (!DownHillRider.Instance.Check_GameMode(RIDING_GAME_MODE.WORLD_GRAND_PRIX))
        {
            PlayerRaceData playerRaceData = DownHillRider.Instance.GetPlayerData(playerNum);
            if (result == null)
            {
                result = Call_ViewResult(10f);
                StartCoroutine(result);

            }
            //인원이 1명이고 결과순위1등이면 UI처리.
            if (downHillRider.iRiderCount == (int)playerRaceData.Get_ResultRank() && downHillRider.iRiderCount == 1)
            {
                playerUIList[0].ShowPopUpResult();
            }
            else
            {
                playerUIList[(int)playerNum - 1].ShowPopUpResult();
            }
        }
    }

    private IEnumerator Call_ViewResult(float waitTime)
    {
        // The delay comes from the rider's retire timer, in scaled time, so a pause stretches it.
        yield return new WaitForSeconds(DownHillRider.Instance.GetRetireTimer);
        Progress_ShowRaceResult();
    }
    #endregion

    #region SKILLINPUT_FUNC

    public void Set_SkillInputSkillScrollView(bool bActive)
    {
        // The overloads without a player number always address the first panel. The others map
        // PlayerNum minus one to a panel.
        playerUIList[0].ShowSkillInput(bActive);
    }

    public void Set_SkillInputSkillScrollView(PlayerNum playerNum, bool bActive)
    {
        playerUIList[(int)playerNum - 1].ShowSkillInput(bActive);
    }

    public void Set_AddInputSkillUI(int iKey)
    {
        playerUIList[0].CreatSkillInputUI(iKey);
    }

    public void Set_AddInputSkillUI(PlayerNum playerNum, int key)
    {
        playerUIList[(int)playerNum - 1].CreatSkillInputUI(key);
    }

    #endregion
    public bool Check_IsPause
    {
        get { return bPause; }
    }
    //레이스 무게가 있는 플레이어인가?
    public bool Check_RaceWeightHaveKey(PlayerNum num)
    {
        return dicRaceRankWeight.ContainsKey(num);
    }

    public void SetModeUI()
    {
        if (downHillRider.GetRiderCount() > 1)
        {
            return;
        }
        if (DownHillRider.Instance.Get_GameMode() == RIDING_GAME_MODE.BRAKE_MODE_GAME)
        {
            playerUIList[0].SetActiveRaceRank(false);
        }
        else if (DownHillRider.Instance.Get_GameMode() == RIDING_GAME_MODE.SLARUM_MODE_GAME)
        {
            playerUIList[0].SetSlalomUI();
        }
    }


    public void Set_HighSpeedEffect(PlayerNum num, bool active)
    {
        playerUIList[(int)num - 1].BoosterEffectActive(active);
    }

    public void GamePause(bool bIsPause)
    {
        bPause = bIsPause;
        if (bPause)
        {
            // Time is slowed to a tiny non-zero scale rather than stopped, and the race stopwatch
            // is halted so the paused time is not counted.
            Time.timeScale = 0.00001f;
            downHillRider.sw.Stop();
        }
        else
        {
            Time.timeScale = 1f;
            // The stopwatch restarts only in the riding state, so resuming before the start or
            // after the end leaves the race clock stopped.
            if (downHillRider.Check_RacingState(RacingState.Raicng_Riding))
            {
                downHillRider.sw.Start();
            }
        }
    }

    //순위 정하는 함수.
    public void UpdateRank()
    {
        if (DownHillRider.Instance.Get_GameMode() != RIDING_GAME_MODE.MULTY_GAME &&
            DownHillRider.Instance.Get_GameMode() != RIDING_GAME_MODE.PVE_4PLAYER &&
            DownHillRider.Instance.Get_GameMode() != RIDING_GAME_MODE.WORLD_GRAND_PRIX)
        {
            return;
        }

        listDist.Clear();
        listRank.Clear();

        // Weights are read with keys 1 up to the dictionary's count, so the keys must be
        // consecutive from the first player or the lookup throws.
        for (int riderIndex = 0; riderIndex < dicRaceRankWeight.Count; ++riderIndex)
        {
            listDist.Add(dicRaceRankWeight[(PlayerNum)(riderIndex + 1)]);
            listRank.Add(1);
        }

        // Each rider's rank is 1 plus the number of riders with a larger weight. Example: weights
        // 30, 50, 50, 10 give ranks 3, 1, 1, 4. Tied riders share a place and the next place is
        // skipped.
        for (int i = 0; i < listDist.Count; ++i)
        {
            for (int j = 0; j < listDist.Count; ++j)
            {
                if (listDist[i] < listDist[j])
                {
                    listRank[i]++;
                }
            }
        }

        // Walks the rider count but indexes listRank, so there must be at least as many weight
        // entries as riders.
        for (int riderIndex = 0; riderIndex < DownHillRider.Instance.iRiderCount; ++riderIndex)
        {
            playerUIList[riderIndex].Get_RacingRank.Refresh_RankInfo(listRank[riderIndex]);
        }
    }

    //순위 UI를 설정하는 함수.
    public void SetRankUI()
    {
        // The number of riders that carry a rank weight is the total every panel's rank display is
        // set up with.
        int rank = dicRaceRankWeight.Count;

        // Before the race tutorial is finished, rank displays are hidden in every mode except
        // multiplayer. All panels are still initialised with the total afterwards.
        if (!ItemDB.Check_TutorialFinished_Race() && DownHillRider.Instance.Get_GameMode() != RIDING_GAME_MODE.MULTY_GAME)
        {
            foreach (PlayerUI ui in playerUIList)
            {
                ui.SetActiveRaceRank(false);
            }
        }
        foreach (PlayerUI ui in playerUIList)
        {
            ui.InitRankUI(rank);
        }
    }

    public void UpdatePlayerRankUI(ResultRank resultRank, PlayerNum playerNum)
    {
        if (dicPlayerRank.ContainsKey((int)resultRank))
        {
            return;
        }
        dicPlayerRank.Add((int)resultRank, playerNum);
    }

    public void SetRecordRankWeight(PlayerNum playerNum, double weightVal)
    {
        if (!Check_RaceWeightHaveKey(playerNum))
        {
            return;
        }

        dicRaceRankWeight[playerNum] = (weightVal);
    }

    #region BUTTON

    public void Button_PopupPauseMenu()
    {
        // Pausing is blocked until every tutorial is finished and once the race has reached its
        // ending state.
        if (!ItemDB.Check_TutorialFinished_All())
        {
            return;
        }
        if (downHillRider.Check_RacingState(RacingState.Racing_Ending))
        {
            return;
        }
        SoundMgr.Instance.PlayOneShot(SoundMgr.Instance.clickSound);
        popupMenu.SetActive(true);
        GamePause(true);

        // While the menu is open, ESC closes it again through Button_Return.
        InputManager.Instance().Init_ESCAction(Button_Return);
    }

    public void Button_NextStage()
    {
        // Stores the flag and the current chapter and stage, then leaves through the same path as
        // the home button.
        GlobalDataManager.GetInstance().goNextStage = true;
        GlobalDataManager.GetInstance().Set_CurrentChapterAndStage(GameStruct.Instance.chapterIndex, GameStruct.Instance.stageIndex);
        Button_GoHome();
    }

    public void Button_QuitGame()
    {
        Application.Quit();
    }

    public void Button_ReStart()
    {
        fadeTexture.gameObject.SetActive(true);
        // The fade is restarted before the restart request so it plays from its beginning.
        fadeTexture.ResetToBeginning();
        DownHillRider.Instance.PushRestartGame();
    }
    public void Button_Return()
    {
        popupMenu.SetActive(false);
        GamePause(false);

        InputManager.Instance().Init_ESCAction(Button_PopupPauseMenu);
    }

    public void Button_GoHome()
    {
        GamePause(false);
        fadeTexture.gameObject.SetActive(true);
        fadeTexture.ResetToBeginning();
        Time.timeScale = 1f;
        // Multiplayer returns to the multiplayer setting scene and every other mode goes to the
        // home scene. Both run as coroutines on this component.
        if (DownHillRider.Instance.Get_GameMode() == RIDING_GAME_MODE.MULTY_GAME)
        {
            StartCoroutine(DownHillRider.Instance.GoMultyPlayerSettingScene());
        }
        else
        {
            StartCoroutine(DownHillRider.Instance.GoHomeScene());
        }

        // A NextSceneInfo object left in the scene is removed once the scene change has been
        // started.
        GameObject nextSceneInfo = GameObject.Find("NextSceneInfo");
        if (nextSceneInfo != null)
        {
            Destroy(nextSceneInfo);
        }
    }
    #endregion

}

/// <summary>
/// Plain holder pairing an object with an int. It has no behaviour of its own.
/// </summary>
public class 객체수명턴
{
    public object 수명있는오브젝트;
    public int 남은수명;
}
