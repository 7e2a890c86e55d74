/*
 * Builds the character-select scene from game components whose fields are filled by name, then
 * drives it through button calls, key presses and engine steps and reads labels, toggles and
 * animators back. Every test starts from Reset, directly or through SteveOwned, because user data,
 * the character pack and the played sounds live in static state shared across tests. The first
 * test runs a first-time pick through to the Home scene; the others cover locked characters, their
 * unlock timers and Escape.
 */
using DownHillMasters;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestKit;

public class CharacterSelectTests
{
    // The select scene: buttons "0".."2" (toggle, collider, button wired to Button_SelectCharacter)
    // with their animators, the description panel, the game-start button and the popups.
    static CharacterSelect MakeSelect()
    {
        // The sound manager is set up before the scene so that the clips the scene plays are
        // recorded and HomeTests.Played can count them.
        TestKit.Sound();
        // Button index decides the character: 0 is Steve, 1 Marie and 2 Devito, which the tests
        // rely on when they click infos[1] or infos[2].
        KEY_CHARACTER_LIST[] order = { KEY_CHARACTER_LIST.KEY_CHARACTER_STEVE, KEY_CHARACTER_LIST.KEY_CHARACTER_MARIE, KEY_CHARACTER_LIST.KEY_CHARACTER_DEVITO };
        var infos = new CharacterInfo[3];
        var animators = new AnimatoresHave[3];
        var descriptions = new CharacterDescriptionString[3];
        for (int i = 0; i < 3; i++)
        {
            // The count-down label starts inactive; for a locked character the scene is expected
            // to switch it on after a Step.
            infos[i] = Make<CharacterInfo>(i.ToString(), "character", order[i], "disableColorSprite", new[] { Widget<UISprite>("Face") },
                "newInfo", Obj("New"), "levelPanel", Obj("LevelPanel"), "levelLabel", Widget<UILabel>("Level"), "countDownLabel", Widget<UILabel>("Count", false));
            infos[i].gameObject.AddComponent<UIToggle>();
            infos[i].gameObject.AddComponent<UIButton>();
            infos[i].gameObject.AddComponent<BoxCollider>();
            animators[i] = new AnimatoresHave { selectAnimators = new[] { Widget<Animator>("Anim") } };
            // Each character gets its own job key and an age string of 20 plus its index, so
            // Devito at index 2 shows "22".
            descriptions[i] = new CharacterDescriptionString { jobKey = 60002101 + i, sAge = (20 + i).ToString() };
        }
        UIButton gameStart = Widget<UIButton>("GameStart");
        gameStart.gameObject.AddComponent<BoxCollider>();
        CharacterSelect select = Make<CharacterSelect>("CharacterSelect", "selectAnimatorList", animators, "chracterDescriptionString", descriptions,
            "inputBlock", Obj("InputBlock", false), "characterInfos", infos, "gameStart", gameStart, "exitPopup", Obj("Exit", false),
            "characterInfo", Make<CharacterDescription>("Description", "nameLabel", Widget<LocalizeLabel>("Name"), "jobLabel", Widget<LocalizeLabel>("Job"),
                "ageLabel", Widget<LocalizeLabel>("Age"), "descriptionLabel", Widget<LocalizeLabel>("Text"), "tweenPosition", Widget<TweenPosition>("Slide")),
            "tutorialPopup", Obj("TutorialPopup", false), "tutorialGameStartArrow", Obj("StartArrow", false), "tutorialCharacterArrows", new[] { Obj("Arrow") });
        // Wired only after CharacterSelect exists, since the click handler captures select; obj is
        // declared inside the loop so each button hands over its own GameObject.
        foreach (CharacterInfo info in infos)
        {
            GameObject obj = info.gameObject;
            info.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => select.Button_SelectCharacter(obj)));
        }
        return select;
    }

    /// <summary>
    /// The first animator of the character at that index, whose played and current states show the
    /// selection animations.
    /// </summary>
    static Animator Anim(CharacterSelect select, int index) => Get<AnimatoresHave[]>(select, "selectAnimatorList")[index].selectAnimators[0];

    /// <summary>
    /// The key is held for exactly one engine step and released afterwards, so each call is seen as
    /// one separate press.
    /// </summary>
    static void Press(KeyCode key)
    {
        Input.PressKey(key);
        Engine.Step();
        Input.ReleaseKey(key);
    }

    // "hh:mm:ss" just under the given minutes (the clock moves on between the two reads).
    static void AssertLeft(int minutes, string text)
    {
        string[] parts = text.Split(':');
        // Hours are not wrapped at 24: for 72 hours, "71:59:58" gives 71*3600 + 59*60 + 58 =
        // 259198 seconds, inside 259195..259200.
        int seconds = int.Parse(parts[0]) * 3600 + int.Parse(parts[1]) * 60 + int.Parse(parts[2]);
        Assert.InRange(seconds, minutes * 60 - 5, minutes * 60);
    }

    // A save with Steve owned, and the tutorial at the given step.
    static UserData SteveOwned(int tutorial)
    {
        // Reset comes before NewSave so the save starts empty apart from Steve and the given
        // tutorial step.
        Reset();
        NewSave();
        ItemDB.Get_UserData().Progress_AddOpenCharacter(ItemDB.dBPackSteve);
        ItemDB.Set_TutorialVersion(tutorial);
        return ItemDB.Get_UserData();
    }

    [Fact]
    public void Select_FirstRun_ChoosesACharacterAndLetsTheHomeSceneIn()
    {
        Reset();
        CharacterSelect select = MakeSelect();
        UIButton gameStart = Get<UIButton>(select, "gameStart");
        CharacterInfo[] infos = Get<CharacterInfo[]>(select, "characterInfos");
        // Without a prepared save the tutorial popup is already open when the scene is built.
        Assert.True(Get<GameObject>(select, "tutorialPopup").activeSelf);

        // Before any character is chosen the start button is disabled with its collider off, and
        // during this first run Escape does not open the exit popup.
        Engine.Step();
        Assert.Equal(UIButtonColor.State.Disabled, gameStart.state);
        Assert.False(gameStart.GetComponent<BoxCollider>().enabled);
        Press(KeyCode.Escape);
        Assert.False(Get<GameObject>(select, "exitPopup").activeSelf);

        CharacterDescription description = Get<CharacterDescription>(select, "characterInfo");
        // The language is switched between the two clicks so the name label is checked in Korean
        // for Marie and in English for Devito.
        ItemDB.Get_UserData().Set_Language(ELANGUAGE.KOREAN);
        infos[1].GetComponent<UIButton>().CallClick();
        Assert.Equal("마리에", Get<LocalizeLabel>(description, "nameLabel").text);
        ItemDB.Get_UserData().Set_Language(ELANGUAGE.ENText);
        infos[2].GetComponent<UIButton>().CallClick();
        // Choosing Devito sends the previously chosen Marie back: her animator plays "Select" then
        // "return".
        Assert.Equal(new[] { "Select", "return" }, Anim(select, 1).playedStates);
        Assert.Equal("Select", Anim(select, 2).currentState);
        Assert.Equal("Devito", Get<LocalizeLabel>(description, "nameLabel").text);
        Assert.Equal("Designer", Get<LocalizeLabel>(description, "jobLabel").text);
        Assert.Equal("22", Get<LocalizeLabel>(description, "ageLabel").text);
        Assert.Equal(UIButtonColor.State.Normal, gameStart.state);
        Assert.True(gameStart.GetComponent<BoxCollider>().enabled);

        // Starting saves tutorial step 2, makes Devito the played and owned character and links
        // stat row 1 to his pack; the scene change itself is delayed, so the input block is up and
        // Home is not yet active.
        select.Button_GameStart();
        UserData user = ItemDB.Get_UserData();
        Assert.Equal(2, user.Get_TutorialVersionKey());
        Assert.Equal(ItemDB.dBPackDevito, ItemDB.Get_CharacterDB());
        Assert.Equal(KEY_CHARACTER_LIST.KEY_CHARACTER_DEVITO, user.Get_PlayCharacterEnum());
        Assert.True(user.Check_HaveCharacter(KEY_CHARACTER_LIST.KEY_CHARACTER_DEVITO));
        Assert.Same(TableManager.GetInstance().Get_InGameStatData(1), ItemDB.dBPackDevito.inGameStatData);
        Assert.True(HomeTests.Played("charSelectSound") > 0);
        Assert.True(Get<GameObject>(select, "inputBlock").activeSelf);
        Assert.NotEqual("Home", SceneManager.GetActiveScene().name);
        // Afterwards every character counts as owned: three in all.
        user.Progress_OpenAllCharacter();
        Assert.Equal(3, user.Get_HaveCharacterCount());

        // Runs the engine until the delayed load reaches Home; no error may have been logged on
        // the way.
        RunUntil(() => SceneManager.GetActiveScene().name == "Home");
        AssertNoErrors();
    }

    [Fact]
    public void CharacterInfo_LockedCountsDown_NumberKeysShorten_ThenSelectable_EscTogglesExit()
    {
        // Tutorial step 11 with Steve owned: no tutorial popup, and Marie is locked behind the
        // 72-hour timer.
        UserData user = SteveOwned(11);
        CharacterSelect select = MakeSelect();
        CharacterInfo[] infos = Get<CharacterInfo[]>(select, "characterInfos");
        CharacterInfo marie = infos[1];
        UILabel countDown = Get<UILabel>(marie, "countDownLabel");
        UISprite face = Get<UISprite[]>(marie, "disableColorSprite")[0];
        Assert.False(Get<GameObject>(select, "tutorialPopup").activeSelf);
        Engine.Step();

        Assert.Equal("LV.1", Get<UILabel>(infos[0], "levelLabel").text);
        Assert.False(Get<GameObject>(marie, "levelPanel").activeSelf);
        // A locked character is greyed to half brightness, loses its collider and shows the
        // count-down.
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), face.color);
        Assert.False(marie.GetComponent<BoxCollider>().enabled);
        Assert.True(countDown.gameObject.activeSelf);
        AssertLeft(72 * 60, countDown.text);
        // Selecting a locked character leaves its toggle off.
        select.Event_SelectCharacter(1);
        Assert.False(marie.GetComponent<UIToggle>().value);

        // Keys 1 to 6 each cut the timer, by 1, 10, 30, 60, 120 and 3600 minutes as the expected
        // value assumes: 4320 - 3821 = 499 minutes left.
        foreach (KeyCode key in new[] { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.Alpha5, KeyCode.Alpha6 })
        {
            Press(key);
        }
        Engine.Step();
        int left = 72 * 60 - (1 + 10 + 30 + 60 + 120 + 3600);
        AssertLeft(left, countDown.text);
        // With the negated remaining minutes handed to the timer, the next step must show Marie
        // unlocked: white face, collider on, count-down hidden.
        user.Set_CharacterTime(-left);
        Engine.Step();
        Assert.Equal(Color.white, face.color);
        Assert.True(marie.GetComponent<BoxCollider>().enabled);
        Assert.False(countDown.gameObject.activeSelf);

        select.Event_SelectCharacter(1);
        Assert.True(marie.GetComponent<UIToggle>().value);
        Assert.Equal("Select", Anim(select, 1).currentState);
        // Only one click sound: the earlier attempt on the locked Marie played none.
        Assert.Equal(1, HomeTests.Played("clickSound"));

        // Out of the tutorial, each Escape toggles the exit popup: open, closed, open.
        foreach (bool open in new[] { true, false, true })
        {
            Press(KeyCode.Escape);
            Assert.Equal(open, Get<GameObject>(select, "exitPopup").activeSelf);
        }
        AssertNoErrors();
    }

    [Fact]
    public void UnlockTimer_NoneBeforeTheTutorialEnds_72HoursForTheSecond_96HoursAfter()
    {
        // At step 7 the timer has not started: it reads a fixed "72:00:00" and no character can be
        // taken.
        UserData user = SteveOwned(7);
        Assert.False(user.Check_CanGetCharacter());
        Assert.Equal("72:00:00", user.Get_LeftNextCharacterSelectTime());

        // From step 11 it counts down from 72 hours; one minute short still refuses, and -1
        // allows.
        ItemDB.Set_TutorialVersion(11);
        AssertLeft(72 * 60, user.Get_LeftNextCharacterSelectTime());
        user.Set_CharacterTime(-72 * 60 + 1);
        Assert.False(user.Check_CanGetCharacter());
        user.Set_CharacterTime(-1);
        Assert.True(user.Check_CanGetCharacter());

        // With a second character owned the next wait is 96 hours, checked the same way.
        user.Progress_AddOpenCharacter(ItemDB.dBPackMarie);
        AssertLeft(96 * 60, user.Get_LeftNextCharacterSelectTime());
        user.Set_CharacterTime(-96 * 60 + 1);
        Assert.False(user.Check_CanGetCharacter());
        user.Set_CharacterTime(-1);
        Assert.True(user.Check_CanGetCharacter());
    }
}
