/*
 * Builds the home scene and its tutorial steps from components whose fields are set by name, then
 * checks the portrait, the tutorial steps 01 to 12, home tasks and the gym against the static save
 * that Reset and NewSave prepare. Steps speak through labels collected in the static speeches
 * list, so the tests that read SpeechKeys clear it first. Time passes only through Engine.Step,
 * Run and RunFor, which is how the skip delays, swipe timers and task waits are reached. The last
 * test loads another scene to make home save, then reloads and checks what survived.
 */
using System.Collections.Generic;
using Tutorial;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestKit;

public class HomeTests
{
    /// <summary>
    /// Counts the recorded clips with that name; CharacterSelectTests uses it too. It only sees
    /// clips played after Sound() set the manager up.
    /// </summary>
    public static int Played(string clip) => SoundMgr.Instance.myAudio.playedClips.FindAll(c => c.name == clip).Count;

    // The home scene: its portrait, profile popup, three room arrows and eight street buttons.
    static HomeScene MakeHome(HomeTaskButton taskButton = null)
    {
        Sound();
        // One inactive popup shared by the portrait and the home scene, so the tests watch the
        // same object whichever of them opens it.
        ProfilePopup popup = Widget<ProfilePopup>("Profile", false);
        HomePortrait portrait = Make<HomePortrait>("Portrait", "characterSprite", Widget<UISprite>("S"), "characterName", Widget<UILabel>("N"),
            "playerBadge", Widget<UISprite>("B"), "lvLabel", Widget<UILabel>("L"), "expSlider", Widget<UISlider>("E"),
            "mailTween", Widget<TweenScale>("MT"), "newMail", Obj("M"), "achievementTween", Widget<TweenScale>("AT"),
            "newAchievement", Obj("A"), "profilePopup", popup);
        var buttons = new UIButton[8];
        var arrows = new GameObject[8];
        // Eight street buttons with hidden arrows; tutorial 06 with STREET_RACE is expected to
        // leave only index 6 enabled and marked.
        for (int i = 0; i < 8; i++)
        {
            buttons[i] = Widget<UIButton>("Street" + i);
            arrows[i] = Obj("Arrow" + i, false);
        }
        // A null taskButton gives a HomeTaskButtonInfo with no button; the gym test passes one so
        // its stat-up label can be shown from home.
        return Make<HomeScene>("HomeScene", "homeView", Obj("View").transform, "homePortrait", portrait, "profilePopup", popup,
            "currentTaskButton", new HomeTaskButtonInfo { myBt = taskButton }, "homeTutoFirstStep", Obj("Tuto01", false),
            "roomTutoArrows", new[] { Obj("R1", false), Obj("R2", false), Obj("R3", false) },
            "streetButtons", buttons, "streetButtonArrows", arrows);
    }

    /// <summary>
    /// Static and shared across tests; Step appends one label per step, so tests that compare
    /// SpeechKeys clear it before building steps.
    /// </summary>
    static List<UILabel> speeches = new List<UILabel>();

    // A tutorial step with its speech label and skip button, plus its own fields.
    static T Step<T>(string speech, params object[] fields) where T : Component
    {
        speeches.Add(Widget<UILabel>("Speech"));
        // The caller's pairs come first, then the step's speech field with the new label, then the
        // skip collider and skip object every step has. Step<HomeSceneStreet01>("mrLeeSpeech",
        // "nextTuto", next1) sets nextTuto, mrLeeSpeech, buttonCollider and skipObj.
        var all = new List<object>(fields) { speech, speeches[^1], "buttonCollider", Widget<BoxCollider>("Skip"), "skipObj", Obj("SkipObj") };
        return Make<T>(typeof(T).Name, all.ToArray());
    }

    /// <summary>
    /// Text keys of the speech labels in the order the steps were made.
    /// </summary>
    static List<int> SpeechKeys() => speeches.ConvertAll(label => label.TextKey);

    // The skip button of each step is off at start and comes on after 0.8 s.
    static void AssertSkipAfter08(params Component[] steps)
    {
        // After 0.7 s the skip must still be off; 0.15 s more, 0.85 s in all, it must be on. wait
        // < 0.5 turns each wait into that expectation.
        foreach (float wait in new[] { 0.7f, 0.15f })
        {
            Engine.RunFor(wait);
            foreach (Component step in steps)
            {
                Assert.Equal(wait < 0.5f, Get<GameObject>(step, "skipObj").activeSelf);
                Assert.Equal(wait < 0.5f, Get<BoxCollider>(step, "buttonCollider").enabled);
            }
        }
    }

    [Fact]
    public void Portrait_ShowsCharacterLevelExpBadgeAndMarkers_ButtonOpensProfileOnlyWhenFree()
    {
        Reset();
        CharacterDB steve = NewSave();
        // Level 3 with 350 total exp must fill the bar halfway, and the cleared boss key gives the
        // Icon_1 badge.
        Set(steve, "level", 3);
        Set(steve, "totalExp", 350);
        steve.newMailCount = 1;
        steve.lastClearBossKey = 29000028;
        HomeScene home = MakeHome();
        HomePortrait portrait = Get<HomePortrait>(home, "homePortrait");
        GameObject popup = Get<ProfilePopup>(home, "profilePopup").gameObject;

        Engine.Run(180);
        Assert.Equal("Portrait_Steve", Get<UISprite>(portrait, "characterSprite").spriteName);
        Assert.Equal("Steve", Get<UILabel>(portrait, "characterName").text);
        // The level is padded to two digits.
        Assert.Equal("Lv.03", Get<UILabel>(portrait, "lvLabel").text);
        Assert.Equal(0.5f, Get<UISlider>(portrait, "expSlider").value, 2);
        Assert.Equal("Icon_1", Get<UISprite>(portrait, "playerBadge").spriteName);
        Assert.True(Get<GameObject>(portrait, "newMail").activeSelf && Get<TweenScale>(portrait, "mailTween").enabled);
        Assert.False(Get<GameObject>(portrait, "newAchievement").activeSelf);

        // From level 50 the bar is full; no boss cleared shows the disabled badge.
        Set(steve, "level", 50);
        steve.lastClearBossKey = 0;
        Engine.Step();
        Assert.Equal(1f, Get<UISlider>(portrait, "expSlider").value);
        Assert.Equal("Icon_1_Disable", Get<UISprite>(portrait, "playerBadge").spriteName);

        // Neither the call before tutorial step 11 nor the one under the screen lock opens the
        // popup; only step 11 with the lock off does.
        portrait.Button_PortraitPopup();
        ItemDB.Set_TutorialVersion(11);
        home.ScreenLock = true;
        portrait.Button_PortraitPopup();
        Assert.False(popup.activeSelf);
        home.ScreenLock = false;
        portrait.Button_PortraitPopup();
        Assert.True(popup.activeSelf);
        AssertNoErrors();
    }

    [Fact]
    public void Tutorials01_02_06_07_08_09_SpeakShowSkipAndHandOn()
    {
        Reset();
        NewSave();
        // speeches is static, so labels from earlier tests are dropped before these steps register
        // theirs.
        speeches.Clear();
        HomeScene home = MakeHome();
        // Next elements start hidden, so only a step's hand-on can show them; prev and events
        // start shown, so only a step can hide them.
        GameObject next1 = Obj("N1", false), next2 = Obj("N2", false), next8 = Obj("N8", false), skillArrow = Obj("SkillArrow", false), prev = Obj("Prev"), events = Obj("Events");
        GameObject[] boxArrows = { Obj("BoxArrow0"), Obj("BoxArrow1") };
        // Each random box gets its own visible tutorial arrow, which step 09 is expected to hide
        // and then show again on its button.
        var boxes = System.Array.ConvertAll(boxArrows, arrow => Make<RandomBoxObj>("Box", "tutorialArrow", arrow));
        var s1 = Step<HomeSceneStreet01>("mrLeeSpeech", "nextTuto", next1);
        var s2 = Step<HomeSceneStreet02>("mrLeeSpeechLabel", "nextTutorialElement", next2);
        var s7 = Step<HomeSceneStreet07Skill>("mspeech", "prevDisable", prev, "skillPopup", Make<SkillPopup>("Skill", "tutoArrow", skillArrow));
        var s8 = Step<HomeSceneStreet08>("mrLeeSpeech", "nextTutorialElement", next8);
        var s9 = Step<HomeSceneStreet09>("mrLeeSpeech", "randomBoxes", boxes, "eventSystem", events);
        // 06 locks the screen after 02 unlocked it.
        Engine.Step();
        Make<HomeSceneStreet06>("Street06", "arrowBtType", HOME_BT_TYPE.STREET_RACE);

        AssertSkipAfter08(s1, s2, s7, s8, s9);
        // Keys come in the order the steps were made: 01, 02, 07, 08, 09.
        Assert.Equal(new[] { 60002354, 60002355, 60002361, 60002377, 60002373 }, SpeechKeys());
        Assert.Equal(3, Played("popupSound"));
        // 06 leaves the screen locked with only street button 6 enabled and its arrow shown.
        Assert.True(home.Check_ScreenLock());
        for (int i = 0; i < 8; i++)
        {
            Assert.Equal(i == 6, Get<UIButton[]>(home, "streetButtons")[i].isEnabled);
            Assert.Equal(i == 6, Get<GameObject[]>(home, "streetButtonArrows")[i].activeSelf);
        }
        Assert.False(prev.activeSelf || events.activeSelf || boxArrows[0].activeSelf || boxArrows[1].activeSelf);

        // dynamic since the five step types share no shown base with Button_NextTutorial; each
        // press must hide its own step.
        foreach (dynamic step in new object[] { s1, s2, s7, s8, s9 })
        {
            step.Button_NextTutorial();
            Assert.False(step.gameObject.activeSelf);
        }
        Assert.True(next1.activeSelf && next2.activeSelf && next8.activeSelf && skillArrow.activeSelf);
        Assert.True(boxArrows[0].activeSelf && boxArrows[1].activeSelf && events.activeSelf);
        // Finishing these steps leaves tutorial step 11 and sets nextCharacterTime, the timer that
        // locks the second character.
        Assert.Equal(11, ItemDB.Get_UserData().Get_TutorialVersionKey());
        Assert.NotEqual(System.DateTime.MinValue, ItemDB.Get_UserData().nextCharacterTime);
        AssertNoErrors();
    }

    [Fact]
    public void Tutorials03_12_SwipeTheHomeView()
    {
        Reset();
        NewSave();
        Transform view = Get<Transform>(MakeHome(), "homeView");
        GameObject next3 = Obj("N3", false), next12 = Obj("N12", false), finger = Obj("Finger");
        var s3 = Make<HomeSceneStreet03>("Street03", "disableEventCollider", Widget<BoxCollider>("Drag"), "fingerEff", finger, "nextTutorialElement", next3);
        // Step 12 waits 2 s on its timer; its fingerEff starts hidden and mrLeeImg shown, and the
        // first Step must flip both.
        var s12 = Make<HomeSceneStreer12>("Street12", "timer", 2f, "mibileUIs", Obj("UI", false), "mrLeeImg", Widget<UISprite>("Lee"),
            "mrLeeSpeechBar", Obj("Bar"), "mrLeeSpeechLabel", Widget<UILabel>("L"), "noticeArrowEff", Widget<UISprite>("A"),
            "fingerEff", Widget<UISprite>("F", false), "nextTutorialElement", next12);

        Engine.Step();
        // Two popupSound plays after the first update.
        Assert.Equal(2, Played("popupSound"));
        Assert.False(Get<UISprite>(s12, "mrLeeImg").gameObject.activeSelf);
        Assert.True(Get<UISprite>(s12, "fingerEff").gameObject.activeSelf);

        // 12 swipes after its timer, finding the home scene by name.
        Engine.RunFor(2.05f);
        Assert.True(next12.activeSelf && !s12.gameObject.activeSelf);
        // Each swipe turns the view 90 degrees about y: 90 after step 12, 180 after step 03.
        Assert.Equal(90f, view.localEulerAngles.y, 2);

        // 03: the drag swipes at once and hands on a second later.
        s3.Event_Release();
        // The release hides the finger and turns the drag collider off at once; the hand-on waits
        // about a second.
        Assert.False(finger.activeSelf || s3.disableEventCollider.enabled);
        Assert.Equal(180f, view.localEulerAngles.y, 2);
        Assert.Equal(2, Played("homeSwipe"));
        Engine.RunFor(1.05f);
        Assert.True(next3.activeSelf && !s3.gameObject.activeSelf);
        AssertNoErrors();
    }

    [Fact]
    public void Tutorials04_05_WaitForTwoHomeTasks_AndTheKeyOnlyRises()
    {
        Reset();
        NewSave();
        speeches.Clear();
        HomeScene home = MakeHome();
        // Locked first so the test can see step 04's button unlock it.
        home.ScreenLock = true;
        UserData user = ItemDB.Get_UserData();
        GameObject[] rooms = Get<GameObject[]>(home, "roomTutoArrows");
        GameObject next4 = Obj("N4", false), next5 = Obj("N5", false), levelUp = Obj("LevelUp", false);
        // texKey is the speech text key (SpeechKeys reads 60002356 back) and taskRoom picks the
        // room arrow, index 0 for OFFICE_ROOM.
        var s4 = Step<HomeSceneStreet04>("mrLeeSpeech", "tutorialVersion", 4, "texKey", 60002356, "taskRoom", HOME_ROOM.OFFICE_ROOM,
            "disableObj", Obj("D4"), "nextTutorialElement", next4);
        AssertSkipAfter08(s4);
        Assert.Equal(new[] { 60002356 }, SpeechKeys());

        // The count restarts when the step's button is pressed.
        user.Progress_AddTutorialCount();
        s4.Button_NextTutorial();
        Assert.False(home.Check_ScreenLock() || Get<GameObject>(s4, "disableObj").activeSelf);
        Assert.True(rooms[0].activeSelf);
        // The task counted before the press was dropped, so this one plus five steps is not
        // enough; the second task hands on and saves step 4.
        user.Progress_AddTutorialCount();
        Engine.Run(5);
        Assert.False(next4.activeSelf);
        user.Progress_AddTutorialCount();
        Engine.Step();
        Assert.True(next4.activeSelf);
        Assert.Equal(4, user.Get_TutorialVersionKey());

        // 05 saves 6 while the level-up popup is open; its own lower version does not lower it.
        var s5 = Step<HomeSceneStreet05>("mrLeeSpeech", "tutorialVersion", 5, "texKey", 60002357, "taskRoom", HOME_ROOM.HOME_ROOM,
            "disableObj", Obj("D5"), "nextTutorialElement", next5, "levelUpPopup", levelUp);
        Engine.Step();
        s5.Button_NextTutorial();
        // HOME_ROOM shows room arrow 2 and hides the office one.
        Assert.True(rooms[2].activeSelf && !rooms[0].activeSelf);
        user.Progress_AddTutorialCount();
        user.Progress_AddTutorialCount();
        // With two tasks done but the level-up popup open, step 05 holds back its hand-on; the
        // saved key is already 6 and stays 6 after it hands on.
        levelUp.SetActive(true);
        Engine.Run(3);
        Assert.False(next5.activeSelf);
        Assert.Equal(6, user.Get_TutorialVersionKey());
        levelUp.SetActive(false);
        Engine.Step();
        Assert.True(next5.activeSelf);
        Assert.Equal(6, user.Get_TutorialVersionKey());
        AssertNoErrors();
    }

    [Fact]
    public void Gym_EveryFifthSessionRaisesTheStat_AndShowsTheLabelInTheHomeScene()
    {
        Reset();
        NewSave();
        GymManager gym = new GymManager();
        // Only the fifth session of a gym task reports a stat raise.
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(i == 4, gym.Process_AddGymCount(20800001));
        }

        GameObject label = Obj("StatUp", false);
        // With home built around a task button, the tenth session in all raises the modifier to 2
        // and shows that button's stat-up label; the untouched gym task stays at 0.
        MakeHome(Make<HomeTaskButton>("TaskButton", "gymStatupLabel", label));
        for (int i = 0; i < 4; i++)
        {
            gym.Process_AddGymCount(20800001);
        }
        Assert.False(label.activeSelf);
        gym.Process_AddGymCount(20800001);
        Assert.True(label.activeSelf);
        Assert.Equal(2, gym.Get_StatModifier(20800001));
        Assert.Equal(0, gym.Get_StatModifier(20800002));
    }

    [Fact]
    public void TaskRoom_ComesFromTheTaskTablesType()
    {
        Reset();
        Assert.Equal(HOME_ROOM.OFFICE_ROOM, new TaskData(111).Get_Room());
        Assert.Equal(HOME_ROOM.GYM_ROOM, new TaskData(20800001).Get_Room());
        Assert.Equal(HOME_ROOM.HOME_ROOM, new TaskData(131).Get_Room());
    }

    [Fact]
    public void TaskTaps_EndTutorial04_RefuseAnEmptyTask_TrainTheGym_AndAreSavedWhenHomeUnloads()
    {
        Reset();
        CharacterDB steve = NewSave();
        HomeScene home = MakeHome();
        // A fresh save shows the first home tutorial step.
        Assert.True(Get<GameObject>(home, "homeTutoFirstStep").activeSelf);
        GameObject next4 = Obj("N4", false), label = Obj("StatUp", false);
        // Task makes a new button per call, all sharing one stat-up label; Data finds the
        // character's task by its index.
        HomeTaskButton Task(int id) => Make<HomeTaskButton>("Task", "taskID", id, "gymStatupLabel", label);
        TaskData Data(int id) => steve.taskDatas.Find(task => task.Get_TaskIdx() == id);
        // Pressing step 04 first restarts its count, so the two taps that follow hand it on by the
        // next Step.
        Step<HomeSceneStreet04>("mrLeeSpeech", "tutorialVersion", 4, "taskRoom", HOME_ROOM.OFFICE_ROOM, "disableObj", Obj("D4"),
            "nextTutorialElement", next4).Button_NextTutorial();
        Task(111).Button_Task();
        Task(112).Button_Task();
        Engine.Step();
        Assert.True(next4.activeSelf);
        // One tap on 111 leaves its count at 2 and starts its cooldown.
        Assert.Equal(2, Data(111).Get_Count());
        Assert.False(Data(111).Check_CoolTimeIsDone());

        // Refused: a cooldown still running, no count left.
        Data(131).Get_Count();
        Data(131).Set_Count(0);
        Task(111).Button_Task();
        Task(131).Button_Task();
        // Neither refused tap counts: the user's taskCount stays at the two earlier taps, 111's
        // count is unchanged and 131 starts no cooldown.
        Assert.Equal(2, Get<int>(ItemDB.Get_UserData(), "taskCount"));
        Assert.Equal(2, Data(111).Get_Count());
        Assert.True(Data(131).Check_CoolTimeIsDone());

        HomeTaskButton gym = Task(20800002);
        // Count and cooldown are refilled before each tap so all five gym sessions go through; the
        // fifth raises the modifier to 1 and shows the label, and the last tapped button becomes
        // the current one.
        for (int i = 0; i < 5; i++)
        {
            Data(20800002).Set_Count(3);
            Data(20800002).Set_CoolTime(0);
            gym.Button_Task();
        }
        Assert.Equal(1, steve.gymManager.Get_StatModifier(20800002));
        Assert.True(label.activeSelf);
        Assert.Same(gym, home.Get_CurrentTaskButton().myBt);

        // Leaving home saves; a finished home tutorial does not start again.
        SceneManager.LoadScene("Race");
        // The step lets the scene change unload home, which saves; clearing the cached user data
        // before NewSave makes the checks below read that save.
        Engine.Step();
        ItemDB.userData = null;
        steve = NewSave();
        Assert.Equal(4, ItemDB.Get_UserData().Get_TutorialVersionKey());
        Assert.Equal(2, Data(112).Get_Count());
        Assert.Equal(1, steve.gymManager.Get_StatModifier(20800002));
        // Back at step 7 the first home tutorial step stays hidden.
        ItemDB.Set_TutorialVersion(7);
        Assert.False(Get<GameObject>(MakeHome(), "homeTutoFirstStep").activeSelf);
        AssertNoErrors();
    }
}
