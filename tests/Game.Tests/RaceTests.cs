/*
 * These xunit facts drive race scenes built by RaceScene through stepped engine frames, elapsed
 * time and simulated key presses, then assert on the UI labels, the timers, the race state and the
 * saved data. Most tests start through Race, which resets the kit, makes a fresh save and sets the
 * tutorial version before building. Tests that need a different save or scene loading do those
 * steps by hand. State shared across the run includes GameStruct.Instance, Time.timeScale, ItemDB
 * and GlobalDataManager, so each test resets it first. Every test ends by asserting that no errors
 * were logged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// The tutorial version is set before Build; the pause test shows Escape is ignored while it is
    /// still unset.
    /// </summary>
    static RaceScene Race(RIDING_GAME_MODE mode, int riders)
    {
        TestKit.Reset();
        TestKit.NewSave();
        ItemDB.Set_TutorialVersion(11);
        return RaceScene.Build(mode, riders);
    }

    /// <summary>
    /// Reads a UILabel field by name from any panel object and returns its text.
    /// </summary>
    static string Text(object panel, string label)
    {
        return TestKit.Get<UILabel>(panel, label).text;
    }

    /// <summary>
    /// Looks up row index in one column (rankLabels, nameLabels or timeLabels) of the result table
    /// on the zero-based panel.
    /// </summary>
    static UILabel Row(RaceScene race, int panel, string rows, int index)
    {
        ResultPanel result = race.Panel(panel).Get_ResultUI.Get_ResultPanel();
        return TestKit.Get<UILabel[]>(result, rows)[index];
    }

    static GameObject Part(PlayerUI panel, string name)
    {
        return TestKit.Get<GameObject>(panel, name);
    }

    /// <summary>
    /// Press and release fall on separate frames, so one call counts as a single Escape press.
    /// </summary>
    static void Esc()
    {
        Input.PressKey(KeyCode.Escape);
        Engine.Step();
        Input.ReleaseKey(KeyCode.Escape);
        Engine.Step();
    }

    [Fact]
    public void SetUp_RidersPanelsAndStats_PassiveNotice_ThenCountdownSetsTheRidersGoing()
    {
        TestKit.Reset();
        // Marking a passive item as used in the save is what brings up the passive notice checked
        // below.
        TestKit.NewSave().usePassiveItem = 1;
        ItemDB.Set_TutorialVersion(11);
        // Created before Build, and it must be inactive after the first frame.
        GameObject tutorialTrigger = TestKit.Obj("TutorialTrigger");
        RaceScene race = RaceScene.Build(RIDING_GAME_MODE.PVE_4PLAYER, 4);
        Engine.Step();

        Assert.Equal(4, race.downHillRider.GetPlayerDataList().Count);
        Assert.False(race.Rider(PlayerNum.Player_Num4).gameObject.activeSelf);
        Assert.Equal(16f, TestKit.Get<InGameStatData>(race.Rider(PlayerNum.Player_Num1), "curLvPerInGameStat").runTopSpeed);
        Assert.Equal(new[] { PlayerNum.Player_1P, PlayerNum.Player_2P, PlayerNum.Player_3P, PlayerNum.Player_4P }, race.playUI.dicRaceRankWeight.Keys);
        Assert.False(tutorialTrigger.activeSelf);
        // XOR: exactly one of the two BGM sources remains after setup.
        Assert.True(GameObject.Find("AudioBGM") == null ^ GameObject.Find("AudioBGM2") == null);

        // Timeline from the first frame: at 1.1 s the passive notice shows; at 2.1 s it is gone
        // and the traffic light is still hidden; at 3.1 s the light is up, the countdown clip has
        // played, and the stopwatch has not started.
        Engine.RunFor(1.1f);
        Assert.True(Part(race.Panel(0), "passiveItemNotice").activeSelf);
        Engine.RunFor(1f);
        Assert.False(Part(race.Panel(0), "passiveItemNotice").activeSelf);
        Assert.False(race.trafficLight.activeSelf);
        Engine.RunFor(1f);
        Assert.True(race.trafficLight.activeSelf);
        Assert.Contains(race.sound.countDownConting, race.sound.GetComponent<AudioSource>().playedClips);
        Assert.False(race.downHillRider.sw.IsRunning);

        race.RunToGo();
        Assert.False(race.trafficLight.activeSelf);
        Assert.True(race.Rider(PlayerNum.Player_Num4).gameObject.activeSelf);
        Assert.True(race.downHillRider.sw.IsRunning);
        Engine.Run(10);
        Assert.True(race.Rider(PlayerNum.Player_Num4).transform.position.z > 1f);
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void ClockSpeedAndRanks_RankByWeightFromTheStart()
    {
        RaceScene race = Race(RIDING_GAME_MODE.PVE_4PLAYER, 4);
        Engine.Run(2);
        // Before the go the weights are the registered ones: a larger weight ranks higher, equal weights share a rank.
        double[] weights = { 5, 3, 5, 1 };
        for (int i = 0; i < 4; i++)
        {
            // Dictionary keys are produced by casting i + 1 to PlayerNum.
            race.playUI.dicRaceRankWeight[(PlayerNum)(i + 1)] = weights[i];
        }
        Engine.Step();
        Assert.Equal(new[] { "1", "3", "1", "4" }, new[] { 0, 1, 2, 3 }.Select(i => Text(race.Panel(i).Get_RacingRank, "rankLabel")));

        race.RunToGo();
        Engine.Run(10);
        Assert.Matches(new Regex(@"^\d\d:\d\d:\d\d$"), Text(race.Panel(2), "timerLabel"));
        Assert.Equal("43", Text(race.Panel(1), "speedLabel"));
        // Moving rider 3 fifty units ahead makes its panel read 1, while the other three share
        // rank 2.
        race.Rider(PlayerNum.Player_Num3).transform.position += new Vector3(0, 0, 50);
        Engine.Run(2);
        Assert.Equal(new[] { "2", "2", "1", "2" }, new[] { 0, 1, 2, 3 }.Select(i => Text(race.Panel(i).Get_RacingRank, "rankLabel")));
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void GoalIn_PvE_RowsInArrivalOrder_OnceEach_PlayerBestTimeAndStars_ThenResults()
    {
        RaceScene race = Race(RIDING_GAME_MODE.PVE_4PLAYER, 4);
        race.RunToGo();
        // An AI rider finishing does not end the race. Its clock freezes while the player's keeps
        // running, and the 30 ms sleep makes sure the player's time has visibly changed.
        race.GoalIn(PlayerNum.Player_Num2);
        Assert.True(race.downHillRider.Check_RacingState(RacingState.Raicng_Riding));
        Assert.True(race.Rider(PlayerNum.Player_Num2).bGameEnd);
        string aiClock = Text(race.Panel(1), "timerLabel");
        string playerClock = Text(race.Panel(0), "timerLabel");
        System.Threading.Thread.Sleep(30);
        Engine.Step();
        Assert.Equal(aiClock, Text(race.Panel(1), "timerLabel"));
        Assert.NotEqual(playerClock, Text(race.Panel(0), "timerLabel"));
        // The player is sent through the goal twice, yet each panel shows only two filled rows, so
        // a repeat finish adds no extra row.
        race.GoalIn(PlayerNum.Player_Num1);
        race.GoalIn(PlayerNum.Player_Num1);

        Assert.True(race.downHillRider.Check_RacingState(RacingState.Racing_Ending));
        Assert.True(race.downHillRider.sw.IsRunning);
        for (int panel = 0; panel < 4; panel++)
        {
            Assert.Equal(new[] { "1", "2", "" }, new[] { 0, 1, 2 }.Select(i => Row(race, panel, "rankLabels", i).text));
        }
        Assert.Equal("Steve", Row(race, 3, "nameLabels", 1).text);
        Assert.NotEqual("Steve", Row(race, 3, "nameLabels", 0).text);
        // The player's row time becomes the chapter best time, and second place gives a clear rank
        // of 2.
        string playerTime = Row(race, 0, "timeLabels", 1).text;
        ChapterData chapter = ItemDB.Get_CharacterDB().chapterDataContainer.chapters[0];
        Assert.Equal(playerTime, chapter.Get_BestTime());
        Assert.Equal(2, chapter.stageDataList[0].unlockData.Get_ClearRank());
        Assert.True(chapter.Check_ChapterUnlock() && chapter.stageDataList[0].unlockData.Check_Unlock());
        Assert.True(Part(race.Panel(0), "popupResult").activeSelf);

        race.GoalIn(PlayerNum.Player_Num3);
        race.GoalIn(PlayerNum.Player_Num4);
        // Only once all four are in does the stopwatch stop and the fourth row fill.
        Assert.False(race.downHillRider.sw.IsRunning);
        Assert.Equal("4", Row(race, 0, "rankLabels", 3).text);
        // 3.1 s after the last finish, the result view is shown, the popup is hidden and no BGM
        // source is left.
        Engine.RunFor(3.1f);
        Assert.True(race.Panel(2).Get_ResultUI.gameObject.activeSelf);
        Assert.False(Part(race.Panel(0), "popupResult").activeSelf);
        Assert.Null(GameObject.Find("AudioBGM") ?? GameObject.Find("AudioBGM2"));
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void GoalIn_WorldGrandPrixFirstPlace_KeepsTheBoss_BossRowHasItsName()
    {
        RaceScene race = Race(RIDING_GAME_MODE.WORLD_GRAND_PRIX, 4);
        // The enemy index is set after Build but before the start; the boss row shows its name,
        // and the boss key is saved after first place.
        GlobalDataManager.GetInstance().iEnemyCharIdx = 29000001;
        race.RunToGo();
        race.GoalIn(PlayerNum.Player_Num1);
        race.GoalIn(PlayerNum.Player_Num2);

        Assert.Equal("Old Man", Row(race, 0, "nameLabels", 1).text);
        Assert.Equal(29000001, ItemDB.Get_CharacterDB().lastClearBossKey);
        Assert.True(race.Rider(PlayerNum.Player_Num1).bGameEnd);
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void GoalIn_FreeModeKeepsTheRecord_TutorialShowsItsPopup()
    {
        RaceScene race = Race(RIDING_GAME_MODE.FREE_MODE, 1);
        race.RunToGo();
        race.GoalIn(PlayerNum.Player_Num1);
        Assert.Equal(race.downHillRider.CallGetResultTime(), ItemDB.Get_CharacterDB().freeModeRecord);
        Assert.True(race.downHillRider.Check_RacingState(RacingState.Racing_Ending));

        // In a tutorial race, 4 s after the finish the popup is shown but the result view is not.
        race = Race(RIDING_GAME_MODE.TUTORIAL, 1);
        race.RunToGo();
        race.GoalIn(PlayerNum.Player_Num1);
        Engine.RunFor(4f);
        Assert.True(Part(race.Panel(0), "popupResult").activeSelf);
        Assert.False(race.Panel(0).Get_ResultUI.gameObject.activeSelf);
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void MultiPlayer_EachPlayerGetsItsPopup_RaceEndsOnceAllAreIn()
    {
        RaceScene race = Race(RIDING_GAME_MODE.MULTY_GAME, 4);
        race.RunToGo();
        // With three of four in, a multiplayer race keeps riding: a finished rider's panel shows
        // its popup, and the panel of rider 2, who is still out, does not.
        race.GoalIn(PlayerNum.Player_Num3);
        race.GoalIn(PlayerNum.Player_Num1);
        race.GoalIn(PlayerNum.Player_Num4);
        Assert.True(race.downHillRider.Check_RacingState(RacingState.Raicng_Riding));
        Assert.True(Part(race.Panel(3), "popupResult").activeSelf);
        Assert.False(Part(race.Panel(1), "popupResult").activeSelf);
        race.GoalIn(PlayerNum.Player_Num2);
        Assert.True(race.downHillRider.Check_RacingState(RacingState.Racing_Ending));
        Assert.False(race.downHillRider.sw.IsRunning);
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void Pause_StopsTheClock_ResumeRestartsItOnlyWhileRiding_NotBeforeTutorialsNorWhenEnding()
    {
        TestKit.Reset();
        TestKit.NewSave();
        RaceScene race = RaceScene.Build(RIDING_GAME_MODE.PVE_4PLAYER, 4);
        Engine.Step();
        // This Escape comes before the tutorial version is set, so no menu opens.
        Esc();
        Assert.False(race.popupMenu.activeSelf);
        ItemDB.Set_TutorialVersion(11);

        // Pausing drops timeScale to near zero and resuming restores 1, but the stopwatch stays
        // stopped because the race has not started yet.
        Esc();
        Assert.True(race.playUI.Check_IsPause);
        Assert.True(Time.timeScale < 0.001f);
        Esc();
        Assert.False(race.popupMenu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(race.downHillRider.sw.IsRunning);

        race.RunToGo();
        // Pausing while riding stops the stopwatch, and rider 1's z stays the same to two decimals
        // over ten frames.
        Esc();
        Assert.True(race.popupMenu.activeSelf);
        Assert.False(race.downHillRider.sw.IsRunning);
        Vector3 stopped = race.Rider(PlayerNum.Player_Num1).transform.position;
        Engine.Run(10);
        Assert.Equal(stopped.z, race.Rider(PlayerNum.Player_Num1).transform.position.z, 2);
        Esc();
        Assert.True(race.downHillRider.sw.IsRunning);

        race.GoalIn(PlayerNum.Player_Num1);
        // After the player has finished, Escape opens no menu.
        Esc();
        Assert.False(race.popupMenu.activeSelf);
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void Leaving_RestartReloadsTheMapAndTheModeScene_NextStageHomeAndTitle_AndLeavingSaves()
    {
        TestKit.Reset();
        TestKit.NewSave();
        ItemDB.Set_TutorialVersion(11);
        RaceScene race = null;
        // The builder reassigns race on every load of "Race", so race always points at the newest
        // build.
        SceneManager.RegisterSceneBuilder("Race", () => race = RaceScene.Build(GameStruct.Instance.mode, GameStruct.Instance.wantedPlayerCount));
        GameStruct.Instance.mode = RIDING_GAME_MODE.PVE_4PLAYER;
        GameStruct.Instance.wantedPlayerCount = 4;
        SceneManager.LoadScene("Santorini");
        SceneManager.LoadScene("Race", LoadSceneMode.Additive);
        Engine.Step();
        race.RunToGo();
        DownHillRider first = race.downHillRider;
        Esc();
        // Restart shows the fade, and after 1 s there is a new rider manager in the ready state
        // while the loaded map scene stays active.
        race.playUI.Button_ReStart();
        Assert.True(TestKit.Get<TweenAlpha>(race.playUI, "fadeTexture").gameObject.activeSelf);
        Engine.RunFor(1f);
        Assert.NotSame(first, DownHillRider.Instance);
        Assert.True(DownHillRider.Instance.Check_RacingState(RacingState.Racing_Ready));
        Assert.Equal("Santorini", SceneManager.GetActiveScene().name);

        GameStruct.Instance.chapterIndex = 2;
        GameStruct.Instance.stageIndex = 3;
        race.RunToGo();
        race.GoalIn(PlayerNum.Player_Num1);
        // Kept with DontDestroyOnLoad, yet going to the next stage still removes it.
        Object.DontDestroyOnLoad(TestKit.Obj("NextSceneInfo"));
        race.playUI.Button_NextStage();
        Engine.Run(3);
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("NextSceneInfo"));
        Assert.True(GlobalDataManager.GetInstance().goNextStage);
        Assert.Equal(3, GlobalDataManager.GetInstance().currentStageIndex);
        // Dropping the in-memory data and loading again proves the clear rank of 3 was written by
        // the save.
        ItemDB.userData = null;
        ItemDB.Set_Load();
        Assert.Equal(3, ItemDB.Get_CharacterDB().chapterDataContainer.chapters[2].stageDataList[3].unlockData.Get_ClearRank());

        // Going home from a multiplayer race leads to the character-setting scene instead of Home.
        GameStruct.Instance.mode = RIDING_GAME_MODE.MULTY_GAME;
        SceneManager.LoadScene("Race");
        Engine.Step();
        race.playUI.Button_GoHome();
        Engine.Run(3);
        Assert.Equal("MultyPlayerCharSetting", SceneManager.GetActiveScene().name);

        SceneManager.LoadScene("Race");
        Engine.Step();
        // A reference is taken before leaving; afterwards it compares equal to null under Unity's
        // destroyed-object equality.
        GameStruct gameStruct = GameStruct.Instance;
        Esc();
        race.playUI.BackTitleScene();
        Engine.Step();
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        // Leaving from the pause menu still restores timeScale to 1 and empties the camera base
        // list.
        Assert.Equal(1f, Time.timeScale);
        Assert.True(gameStruct == null);
        Assert.Empty(TestKit.Get<List<CamBasePos>>(CameraMgr.Instance, "camBasePosList"));
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void NewPlayer_TitleToTheTutorialRace_TheRiderRuns()
    {
        TestKit.Reset();
        RaceScene race = null;
        // With no save made, Program.Main is expected to reach the tutorial scene and build a
        // one-rider tutorial race.
        SceneManager.RegisterSceneBuilder("Tutorial", () => race = RaceScene.Build(RIDING_GAME_MODE.TUTORIAL, 1));
        Program.Main();
        race.RunToGo();
        Engine.Run(10);
        Assert.Equal("43", Text(race.Panel(0), "speedLabel"));
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void HomeThenASecondRace_FromTheLoadingScreen()
    {
        TestKit.Reset();
        TestKit.NewSave();
        ItemDB.Set_TutorialVersion(11);
        RaceScene race = null;
        SceneManager.RegisterSceneBuilder("PVE4Play", () => race = RaceScene.Build(GameStruct.Instance.mode, GameStruct.Instance.wantedPlayerCount));
        // Runs twice to show that a second race from the loading screen works after returning
        // home.
        for (int run = 0; run < 2; run++)
        {
            NextSceneInfo info = TestKit.Make<NextSceneInfo>("NextSceneInfo");
            info.SetNextScene(NextSceneInfo.NextScene.NextScene_PVE4Play);
            Object.DontDestroyOnLoad(info);
            // Cleared so the RunUntil below waits for the new build.
            race = null;
            TestKit.Make<NowLoadingScene>("NowLoading", "loadingBar", TestKit.Widget<UISlider>("Bar"),
                "loadingTextrue", TestKit.Widget<UITexture>("Tip"), "loadingTextuers", new[] { new Texture(), new Texture() });
            TestKit.RunUntil(() => race != null);
            race.RunToGo();
            Esc();
            race.playUI.Button_GoHome();
            Engine.Run(3);
            Assert.Equal("Home", SceneManager.GetActiveScene().name);
            // Two Escape presses at Home leave timeScale at 1.
            Esc();
            Esc();
            Assert.Equal(1f, Time.timeScale);
        }
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void SkillInput_KeysWhileTheWindowIsOpen_ReachTheRidersPanel()
    {
        RaceScene race = Race(RIDING_GAME_MODE.FREE_MODE, 1);
        Engine.Step();
        // After this sequence, the skill window is open and the panel holds the keys 2 and 4.
        KeyCode[] keys = { KeyCode.Q, KeyCode.Alpha1, KeyCode.W, KeyCode.R };
        foreach (KeyCode key in keys)
        {
            Input.PressKey(key);
            Engine.Step();
            Input.ReleaseKey(key);
        }
        Assert.True(Part(race.Panel(0), "skillInputObj").activeSelf);
        Assert.Equal(new List<int> { 2, 4 }, TestKit.Get<List<int>>(race.Panel(0), "skillInputKeys"));

        race = Race(RIDING_GAME_MODE.MULTY_GAME, 4);
        Engine.Step();
        // In multiplayer these two keys reach the third panel alone: it gets key 2 and an open
        // window, while the first panel stays empty.
        foreach (KeyCode key in new[] { KeyCode.Alpha3, KeyCode.X })
        {
            Input.PressKey(key);
            Engine.Step();
            Input.ReleaseKey(key);
        }
        Assert.Equal(new List<int> { 2 }, TestKit.Get<List<int>>(race.Panel(2), "skillInputKeys"));
        Assert.True(Part(race.Panel(2), "skillInputObj").activeSelf);
        Assert.Empty(TestKit.Get<List<int>>(race.Panel(0), "skillInputKeys"));
        TestKit.AssertNoErrors();
    }
}
