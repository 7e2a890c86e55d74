/*
 * Tests the screens shown before a race: the title load and its save handling, Play Games and
 * Firebase sign-in, mode select, the two loading screens and the grand prix versus screen. Each
 * test calls TestKit.Reset, and most then build a scene component with TestKit.Make, wiring
 * serialized fields by name. They step Engine and check labels, the active scene and the save
 * file. Save tests clear ItemDB.userData before loading, so values must come back from disk, and
 * Older writes a save lacking chosen fields. Scene builders registered on SceneManager let a test
 * place its own objects in a scene when it loads.
 */
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Firebase.Auth;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The screens before a race: title, sign-in, mode select, the loading screens and the versus screen.
/// </summary>
public class ScreensTests
{
    /// <summary>
    /// The label carries a TweenAlpha because the tests check that it played forward.
    /// </summary>
    static TitleScene Make_Title()
    {
        GameObject exitPanel = TestKit.Obj("ExitPanel", false);
        UILabel label = TestKit.Widget<UILabel>("LoadingLabel");
        label.gameObject.AddComponent<TweenAlpha>();
        return TestKit.Make<TitleScene>("TitleScene", "loadingBar", TestKit.Widget<UISlider>("LoadingBar"),
            "loadingLabel", label, "exitObj", exitPanel);
    }

    /// <summary>
    /// A save left by an earlier run, read by the next title.
    /// </summary>
    static void Save_Earlier(int tutorialVersion, KEY_CHARACTER_LIST recent)
    {
        // userData is cleared and the character set to NONE after saving, so whatever the next
        // title shows must be read back from the file.
        TestKit.NewSave();
        ItemDB.Set_TutorialVersion(tutorialVersion);
        ItemDB.Set_SelectCharacter(recent);
        ItemDB.Progress_Save();
        ItemDB.userData = null;
        GlobalDataManager.GetInstance().Set_CharacterEnum = KEY_CHARACTER_LIST.NONE;
    }

    [Fact]
    public void Title_NewPlayer_PreloadsTheTutorialMap_AndTheTapActivatesItWithTheTutorial()
    {
        TestKit.Reset();
        TitleScene title = Make_Title();
        UILabel label = TestKit.Get<UILabel>(title, "loadingLabel");

        // With no save, the title starts a new player as Steve with 12 items in Marie's pack.
        // Inserting the basic data again keeps 12, so a repeat insert adds no duplicates.
        Assert.Equal(KEY_CHARACTER_LIST.KEY_CHARACTER_STEVE, GlobalDataManager.GetInstance().Set_CharacterEnum);
        Assert.Equal(12, ItemDB.dBPackMarie.items.Count);
        ItemDB.Init_CharBasicDataInsert();
        Assert.Equal(12, ItemDB.dBPackMarie.items.Count);

        Engine.Step();
        // The width stays 1920 until Progress_LoadNextScene applies the 800 by 600 resolution.
        Assert.Equal(1920, Screen.width);
        Screen.SetResolution(800, 600, true);
        title.Progress_LoadNextScene();
        Assert.Equal(800, Screen.width);
        Engine.Step();
        // The load then runs until Tap Screen, when the bar is full and the label fades.
        Assert.Equal("LOADING GAME RESOURCES(10.0 %)", label.text);
        TestKit.RunUntil(() => label.text == "Tap Screen");
        Assert.True(label.GetComponent<TweenAlpha>().playedForward);
        Assert.Equal(1f, TestKit.Get<UISlider>(title, "loadingBar").value);

        // The tap makes Santorini active with Tutorial loaded alongside and destroys the title,
        // which then compares equal to null, and a save file exists.
        title.Button_LoadNextScene();
        Engine.Step();
        Assert.Equal("Santorini", SceneManager.GetActiveScene().name);
        Assert.True(SceneManager.GetSceneByName("Tutorial").IsValid());
        Assert.True(title == null);
        Assert.True(File.Exists(ItemDB.Get_SavePath()));
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void Title_FinishedWithARecentCharacter_PreloadsHomeAsThatCharacter()
    {
        TestKit.Reset();
        Save_Earlier(11, KEY_CHARACTER_LIST.KEY_CHARACTER_MARIE);
        TitleScene title = Make_Title();
        // Twelve frames finish the load from saved version 11 with Marie as the recent character,
        // and Marie's top speed of 16 is loaded; Home still waits for the tap.
        Engine.Run(12);

        Assert.Equal(KEY_CHARACTER_LIST.KEY_CHARACTER_MARIE, GlobalDataManager.GetInstance().Set_CharacterEnum);
        Assert.Equal(16f, ItemDB.dBPackMarie.inGameStatData.runTopSpeed);
        Assert.Equal("Tap Screen", TestKit.Get<UILabel>(title, "loadingLabel").text);
        Assert.NotEqual("Home", SceneManager.GetActiveScene().name);
        title.Button_LoadNextScene();
        Engine.Step();
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Title_FinishedWithNoRecentCharacter_HidesTheBar_EscTogglesTheExitPanel_AndTheTapLoadsSelect()
    {
        TestKit.Reset();
        Save_Earlier(11, KEY_CHARACTER_LIST.NONE);
        TitleScene title = Make_Title();
        Engine.Step();

        // With no recent character the loading bar is hidden from the first frame.
        Assert.False(TestKit.Get<UISlider>(title, "loadingBar").gameObject.activeSelf);
        Input.PressKey(KeyCode.Escape);
        Engine.Step();
        Assert.True(title.exitObj.activeSelf);
        // Escape is released for a frame so the second press counts as new and closes the panel.
        Input.ReleaseKey(KeyCode.Escape);
        Engine.Step();
        Input.PressKey(KeyCode.Escape);
        Engine.Step();
        Assert.False(title.exitObj.activeSelf);

        // The save is deleted first, so its return proves Button_GameExit writes it as the title
        // goes.
        File.Delete(ItemDB.Get_SavePath());
        title.Button_GameExit();
        Engine.Step();
        Assert.True(title == null && File.Exists(ItemDB.Get_SavePath()));

        // The next run reads that save.
        ItemDB.userData = null;
        title = Make_Title();
        Engine.Step();
        title.Button_LoadNextScene();
        Engine.Step();
        Assert.Equal("CharacterSelect", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Save_RoundTrip_ReadsBackTheTutorialKeyAndTheSelectedCharacter()
    {
        TestKit.Reset();
        Make_Title();
        // Clearing userData before Set_Load makes the checks below read the file, which holds
        // version 2 and Devito, whose pack has 12 items.
        ItemDB.Set_TutorialVersion(2);
        ItemDB.Set_SelectCharacter(KEY_CHARACTER_LIST.KEY_CHARACTER_DEVITO);
        SceneManager.LoadScene("CharacterSelect");
        Engine.Step();

        ItemDB.userData = null;
        ItemDB.Set_Load();
        Assert.Equal(2, ItemDB.Get_UserData().Get_TutorialVersionKey());
        Assert.Equal(KEY_CHARACTER_LIST.KEY_CHARACTER_DEVITO, ItemDB.Get_CharacterEnum());
        Assert.Equal(12, ItemDB.dBPackDevito.items.Count);
    }

    /// <summary>
    /// Writes an object without the named fields, as an older build did.
    /// </summary>
    sealed class Older : ISerializationSurrogate
    {
        /// <summary>
        /// Field names left out of the written data, matched exactly against member names.
        /// </summary>
        public string[] missing;

        /// <summary>
        /// Writes every serializable field except the missing ones; the cast holds because
        /// GetSerializableMembers returns fields.
        /// </summary>
        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            foreach (MemberInfo member in FormatterServices.GetSerializableMembers(obj.GetType()))
                if (System.Array.IndexOf(missing, member.Name) < 0)
                    info.AddValue(member.Name, ((FieldInfo)member).GetValue(obj));
        }

        /// <summary>
        /// Reading through this surrogate is not supported; the test uses it only to write.
        /// </summary>
        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector) => throw new System.NotSupportedException();
    }

    [Fact]
    public void Save_Older_WithoutOptionalFields_LoadsTheirDefaults_AndCountsStatistics()
    {
        TestKit.Reset();
        TestKit.NewSave();
        // The surrogate is registered for both UserData and StatisticsContainer, so each written
        // instance loses whichever of these fields it declares.
        var older = new Older { missing = new[] { "soundVolume", "graphicQuality", "tutorialVersionKey", "statisticsObserver" } };
        var selector = new SurrogateSelector();
        selector.AddSurrogate(typeof(UserData), new StreamingContext(StreamingContextStates.All), older);
        selector.AddSurrogate(typeof(StatisticsContainer), new StreamingContext(StreamingContextStates.All), older);
        using (FileStream stream = File.Create(ItemDB.Get_SavePath()))
            new BinaryFormatter { SurrogateSelector = selector }.Serialize(stream, ItemDB.userData);
        ItemDB.userData = null;

        TitleScene title = Make_Title();
        Engine.Step();
        UserData user = ItemDB.Get_UserData();
        // The missing fields come back as volume 1, graphic quality 1 and tutorial key -1, and the
        // loading bar stays visible.
        Assert.Equal((1f, 1f, 1, -1), (AudioListener.volume, user.Get_SoundVolume(), user.Get_GraphicQuality(), user.Get_TutorialVersionKey()));
        Assert.True(TestKit.Get<UISlider>(title, "loadingBar").gameObject.activeSelf);
        // Obtaining and then removing a gold box counts one gold box opening, so statistics still
        // record although the observer was missing from the file.
        RandomBox box = new RandomBox((int)TYPE_KEY.RANDOMBOX_GOLD, 10f);
        ItemDB.Get_CharacterDB().randomBoxContainer.Process_ObtainBox(box);
        ItemDB.Get_CharacterDB().randomBoxContainer.Progress_RemoveBox(box);
        Assert.Equal(1, ItemDB.Get_CharacterDB().statisticsContainer.Get_Value(E_STATISTICS_KEY.KEY_BOX_GOLD_OPEN));
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void Save_Unreadable_StartsANewPlayer()
    {
        TestKit.Reset();
        // A file that cannot be deserialized yields a fresh user with tutorial key -1 instead of
        // an error.
        File.WriteAllText(ItemDB.Get_SavePath(), "not a save");
        ItemDB.Set_Load();
        Assert.Equal(-1, ItemDB.Get_UserData().Get_TutorialVersionKey());
    }

    [Fact]
    public void SignIn_ActivatesPlayGames_SignsIn_AndStartsTheTitleLoad_ThenSignsOut()
    {
        TestKit.Reset();
        TitleScene title = Make_Title();
        SocialManager social = TestKit.Make<SocialManager>("SocialManager");
        // One frame after SocialManager appears, Play Games is authenticated and the title's
        // private setting flag is set.
        Engine.Step();

        Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
        Assert.True(TestKit.Get<bool>(title, "setting"));
        social.Progress_SignOut();
        Assert.False(Social.localUser.authenticated);

        // Firebase sign-in with an auth code gives a user id, and logout clears it to null.
        social.Init_Firebase("auth-code");
        Assert.NotNull(social.Get_FirebaseUserId(FirebaseAuth.DefaultInstance));
        social.Progress_FirebaseLogout();
        Assert.Null(social.Get_FirebaseUserId(FirebaseAuth.DefaultInstance));
    }

    static ModeSelectScene Make_ModeSelect()
    {
        return TestKit.Make<ModeSelectScene>("ModeSelect", "multyBtn", TestKit.Widget<UISprite>("Multi"),
            "singleBtn", TestKit.Widget<UISprite>("Single"), "ps4CursorLabel", TestKit.Widget<UILabel>("Cursor"),
            "ps4OBtnLabel", TestKit.Widget<UILabel>("OBtn"));
    }

    [Fact]
    public void ModeSelect_TogglesSingleAndMulti_AndTheConfirmFadesIntoTheChosenScene()
    {
        TestKit.Reset();
        ModeSelectScene mode = Make_ModeSelect();
        Engine.Step();
        UISprite multi = TestKit.Get<UISprite>(mode, "multyBtn");
        UISprite single = TestKit.Get<UISprite>(mode, "singleBtn");
        Assert.Equal("MS select_single on", single.spriteName);

        // Each stick event flips the choice whatever its direction: left gives multi, right
        // single, right again multi, so the confirm picks multi.
        mode.StickLeftEvent();
        Assert.Equal("MS select_multi on", multi.spriteName);
        Assert.Equal("MS select_single off", single.spriteName);
        mode.StickRightEvent();
        mode.StickRightEvent();
        mode.PressOButtonEvent();
        // The fade ends between 1.4 and 1.6 s: at 1.4 the active scene has an empty name, at 1.6
        // it is the multiplayer setup scene.
        Engine.RunFor(1.4f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Engine.RunFor(0.2f);
        Assert.Equal("MultyPlayerCharSetting", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ModeSelect_SingleDuringTheTutorial_CarriesANextSceneInfoIntoLoading_AndBackGoesToTitle()
    {
        TestKit.Reset();
        GameObject prefab = TestKit.Obj("NextSceneInfoPrefab", false);
        prefab.AddComponent<NextSceneInfo>();
        Resources.Register("Prefabs/NextSceneInfo", prefab);
        prefab.SetActive(true);
        ModeSelectScene mode = Make_ModeSelect();
        Engine.Step();

        // Without a tutorial version, single goes to Loading and leaves a NextSceneInfo pointing
        // at the tutorial.
        mode.PressOButtonEvent();
        Engine.RunFor(2f);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Assert.True(GameObject.Find("NextSceneInfo").GetComponent<NextSceneInfo>().Check_NextScene(NextSceneInfo.NextScene.NextScene_Tutorial));

        // With version 11 the same choice goes straight to CharacterSelect, and going back returns
        // to Title.
        ItemDB.Set_TutorialVersion(11);
        mode = Make_ModeSelect();
        Engine.Step();
        mode.PressOButtonEvent();
        Engine.RunFor(2f);
        Assert.Equal("CharacterSelect", SceneManager.GetActiveScene().name);

        mode = Make_ModeSelect();
        mode.ChangePreviousScene();
        Engine.RunFor(2f);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Loading_AddsTheSoloPlayScene_ThenMakesItActiveAfterTheFade()
    {
        TestKit.Reset();
        // The builder places a LoadingScene in the Loading scene when it loads.
        SceneManager.RegisterSceneBuilder("Loading", () => TestKit.Make<LoadingScene>("LoadingScene"));
        SceneManager.LoadScene("Loading");
        // SoloPlay is added while Loading stays active; 1.6 s later SoloPlay is active and Loading
        // is still loaded.
        TestKit.RunUntil(() => SceneManager.GetSceneByName("SoloPlay").IsValid());
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);

        Engine.RunFor(1.6f);
        Assert.Equal("SoloPlay", SceneManager.GetActiveScene().name);
        Assert.True(SceneManager.GetSceneByName("Loading").IsValid());
        TestKit.AssertNoErrors();
    }

    static NextSceneInfo Carry_NextSceneInfo(NextSceneInfo.NextScene next)
    {
        NextSceneInfo info = TestKit.Make<NextSceneInfo>("NextSceneInfo");
        info.SetNextScene(next);
        // Kept across scene loads, as if carried over from the screen before.
        Object.DontDestroyOnLoad(info);
        return info;
    }

    [Fact]
    public void NowLoading_SetsUpTheRace_FillsItsBar_AndLoadsTheMapWithTheNextScene()
    {
        TestKit.Reset();
        Carry_NextSceneInfo(NextSceneInfo.NextScene.NextScene_PVE4Play);
        Texture[] tips = { new Texture(), new Texture(), new Texture() };
        UITexture tip = TestKit.Widget<UITexture>("Tip");
        NowLoadingScene loading = TestKit.Make<NowLoadingScene>("NowLoading", "loadingBar", TestKit.Widget<UISlider>("Bar"),
            "loadingTextrue", tip, "loadingTextuers", tips);
        Engine.Step();

        // One frame reads the carried info: the mode is set, one player is wanted with player 1's
        // start info, a tip is drawn from the three textures and the info object is destroyed.
        Assert.Equal(RIDING_GAME_MODE.PVE_4PLAYER, GameStruct.Instance.mode);
        Assert.Equal(1, GameStruct.Instance.wantedPlayerCount);
        Assert.True(GameStruct.Instance.startPlayerInfo.ContainsKey(PlayerNum.Player_Num1));
        Assert.Contains(tip.mainTexture, tips);
        Assert.Null(GameObject.Find("NextSceneInfo"));

        // PVE4Play loads alongside while Santorini stays the active scene.
        TestKit.RunUntil(() => SceneManager.GetSceneByName("PVE4Play").IsValid());
        Assert.Equal("Santorini", SceneManager.GetActiveScene().name);

        GlobalDataManager.GetInstance().iEnemyCharIdx = 29000001;
        int loads = 0;
        // Rebuilds the loading screen for the grand prix until the tip is the third texture or 40
        // tries pass. GameStruct is destroyed each time so it is set up anew.
        do
        {
            Object.Destroy(GameStruct.Instance.gameObject);
            Engine.Step();
            Carry_NextSceneInfo(NextSceneInfo.NextScene.NextScene_WorldGrandPrix);
            TestKit.Make<NowLoadingScene>("NowLoading", "loadingBar", TestKit.Widget<UISlider>("Bar"), "loadingTextrue", tip, "loadingTextuers", tips);
            Engine.Step();
        } while (tip.mainTexture != tips[2] && ++loads < 40);
        Assert.Same(tips[2], tip.mainTexture);
        Assert.Equal(RIDING_GAME_MODE.WORLD_GRAND_PRIX, GameStruct.Instance.mode);
        // The grand prix stores the enemy index set above as woldIndex.
        Assert.Equal(29000001, GameStruct.Instance.woldIndex);
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void Versus_ShowsTheBossAndThePlayer_ThenLoadsSantoriniWithTheWorldMap()
    {
        TestKit.Reset();
        TestKit.NewSave(KEY_CHARACTER_LIST.KEY_CHARACTER_DEVITO);
        // A versus screen with no NextSceneInfo and no wired fields runs a frame without errors
        // and creates no GameStruct.
        TestKit.Make<WorldGrandPrixVSScene>("Versus");
        Engine.Step();
        TestKit.AssertNoErrors();
        Assert.Null(Object.FindObjectOfType<GameStruct>());
        Carry_NextSceneInfo(NextSceneInfo.NextScene.NextScene_WorldGrandPrix);
        GlobalDataManager.GetInstance().iEnemyCharIdx = 29000001;
        LoadingAssembly ai = TestKit.Widget<LoadingAssembly>("AI");
        LoadingAssembly oldMan = TestKit.Widget<LoadingAssembly>("OldMan", false);
        oldMan.gameObject.AddComponent<Animator>();
        WorldGrandPrixVSScene versus = TestKit.Make<WorldGrandPrixVSScene>("Versus", "bossLabel", TestKit.Widget<UILabel>("Boss"),
            "playerLabel", TestKit.Widget<UILabel>("Player"), "aiModel", ai, "oldManModel", oldMan,
            "playerModel", TestKit.Widget<LoadingAssembly>("PlayerModel"));
        Engine.Step();

        // For this enemy index the AI model is hidden, the old man's animator gets its 1 flag, and
        // the player label names the saved character.
        Assert.False(ai.gameObject.activeSelf);
        Assert.True(oldMan.GetComponent<Animator>().GetBool("1"));
        Assert.Equal("Old Man", TestKit.Get<UILabel>(versus, "bossLabel").text);
        Assert.Equal("Devito", TestKit.Get<UILabel>(versus, "playerLabel").text);
        Assert.True(GameStruct.Instance.Check_GameMode(RIDING_GAME_MODE.WORLD_GRAND_PRIX));

        RaceScene race = null;
        // The race in World_0 is built from the mode and player count the versus screen put in
        // GameStruct, and it is kept for the goal below.
        SceneManager.RegisterSceneBuilder("World_0", () => race = RaceScene.Build(GameStruct.Instance.mode, GameStruct.Instance.wantedPlayerCount));
        Engine.RunFor(2.9f);
        // At 2.9 s Santorini is not yet loaded; later World_0 loads alongside Santorini, which is
        // then active.
        Assert.False(SceneManager.GetSceneByName("Santorini").IsValid());
        TestKit.RunUntil(() => SceneManager.GetSceneByName("World_0").IsValid());
        Assert.Equal("Santorini", SceneManager.GetActiveScene().name);

        // The win is reported to the beaten boss's board.
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(null);
        race.RunToGo();
        race.GoalIn(PlayerNum.Player_Num1);
        Assert.True(PlayGamesPlatform.Instance.scores.ContainsKey("LEADERBOARD_ID_28"));
        TestKit.AssertNoErrors();
    }
}
