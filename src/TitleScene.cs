/*
 * Prepares the saved data on wake, then in Start sets the window to 1920x1080, applies sound and
 * quality, picks the scene to preload and loads it with activation held, showing a percentage
 * until the label reads "Tap Screen". A tap through Button_LoadNextScene then releases that load
 * or opens another scene. ESC alternates between showing and hiding the exit panel, and the item
 * data is saved when this object is destroyed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using DownHillMasters;

public class TitleScene : BaseScene {

    [Header("로딩 부분")]
    [SerializeField]
    private UISlider loadingBar;

    [SerializeField]
    private UILabel loadingLabel;

    AsyncOperation async;

    [Header("게임 종료 패널")]
    public GameObject exitObj;

    /// <summary>
    /// Becomes true inside Init_MobileSetting, so Progress_LoadNextScene sets up only once and taps
    /// are ignored until then.
    /// </summary>
    bool setting = false;
    KEY_SCENE_LIST loadScene;

    void Awake() {
    
        // Resets the chosen character to STEVE; Init_MobileSetting replaces it with the recently
        // played one when there is one.
        GlobalDataManager.GetInstance().Set_CharacterEnum = KEY_CHARACTER_LIST.KEY_CHARACTER_STEVE;

        TableManager.GetInstance();

        ItemDB.Get_Instance();
        ItemDB.Set_Load();
        ItemDB.Init_RaceCount();

        ItemDB.Init_CharBasicDataInsert();
    }

    // Use this for initialization
    void Start () {
        
        Progress_LoadNextScene ();
    }

    void OnDestroy()
    {
        ItemDB.Progress_Save();
    }

    public void Progress_LoadNextScene()
    {
        if (setting == false)
        {
            Screen.SetResolution(1920, 1080, false);

            UserData userData = ItemDB.Get_UserData();
            userData.Refresh_Sound();
            userData.Refresh_Quality();

            // 모바일 버전
            Init_MobileSetting();
            
            Init_ESCKey();
            
            // StartCoroutine runs Progress_LoadScene up to its first yield at once, so async is
            // set before any tap can pass the setting check.
            Progress_PreLoadScene(loadScene);
        }
    }

    void Init_MobileSetting()
    {
        setting = true;
        // Three cases: all tutorials done with a recent character preloads home; all done without
        // one hides the bar and leaves loadScene unassigned; otherwise the bar is reset and
        // Santorini is preloaded for the tutorial.
        if (ItemDB.Check_TutorialFinished_All())
        {
            if (ItemDB.Check_HaveRecentlyPlayCharacter())
            {
                GlobalDataManager.GetInstance().Set_CharacterEnum = ItemDB.Get_CharacterEnum();
                ItemDB.Init_CharacterStatTablePerLevel();
                
                loadScene = KEY_SCENE_LIST.KEY_HOME_SCENE;
            }
            else
                loadingBar.gameObject.SetActive(false);
        }
        else if(ItemDB.Check_TutorialFinished_All() == false)
        {
            loadingBar.gameObject.SetActive(true);
            loadingBar.value = 0f;
            loadScene = KEY_SCENE_LIST.KEY_TUTORIAL_SCENE;
        }
    }

    void Init_ESCKey()
    {
        InputManager.Instance().Init_ESCAction(Progress_ShowExitGame);
    }
    
    //----------------------------------------------------------------------
    public override void ChangeScene() {

        Invoke (KeyEnum.GetKeyValue<KEY_METHOD_LIST>(KEY_METHOD_LIST.KEY_FADE_OUT),
            fadeInDuration + showDuration);

    }
    
    //----------------------------------------------------------------------
    public void FadeOut() {

        FadeOut(fadeOutDuration
            , KeyEnum.GetKeyValue <  KEY_METHOD_LIST > ( KEY_METHOD_LIST.KEY_LOAD_NEXT_SCENE ) );
    }

    public void Button_LoadNextScene()
    {
        if(setting)
            Init_MobileSceneLoad();
    }

    void Init_MobileSceneLoad()
    {
        // While the race tutorial is unfinished, the preloaded map is released and the Tutorial
        // scene is added on top of it.
        if( ItemDB.Check_TutorialFinished_Race( ) == false )
        {
            async.allowSceneActivation = true;
            SceneManager.LoadScene("Tutorial", LoadSceneMode.Additive);
            return;
        }
        // The home scene preloaded for a recent character is let in.
        else if (loadScene == KEY_SCENE_LIST.KEY_HOME_SCENE)
            async.allowSceneActivation = true;
        else
            SceneManager.LoadScene( KeyEnum.GetKeyValue <  KEY_SCENE_LIST > ( KEY_SCENE_LIST.KEY_SELECT_SCENE ) );

    }

    public void Progress_ShowExitGame()
    {
        exitObj.SetActive(true);
        // ESC now hides the panel; Button_GameExitCancle switches it back.
        InputManager.Instance().Init_ESCAction(Button_GameExitCancle);
    }

    void Progress_PreLoadScene(KEY_SCENE_LIST scene)
    {
        StartCoroutine(Progress_LoadScene(scene));
    }

    IEnumerator Progress_LoadScene(KEY_SCENE_LIST scene)
    {
        if (scene == KEY_SCENE_LIST.KEY_TUTORIAL_SCENE)
            async = SceneManager.LoadSceneAsync("Santorini");
        else if (scene == KEY_SCENE_LIST.KEY_HOME_SCENE)
            async = SceneManager.LoadSceneAsync(KeyEnum.GetKeyValue<KEY_SCENE_LIST>(scene));
        else
            async = SceneManager.LoadSceneAsync(KeyEnum.GetKeyValue<KEY_SCENE_LIST>(KEY_SCENE_LIST.KEY_SELECT_SCENE));


        async.allowSceneActivation = false;

        while(async.progress < 0.9f)
        {
            loadingBar.value = async.progress;
            // {0:0.0} keeps one decimal, so progress 0.45 shows as 45.0 %.
            loadingLabel.text = string.Format("LOADING GAME RESOURCES({0:0.0} %)", loadingBar.value * 100);
            yield return null;
        }

        loadingBar.value = 1f;
        loadingLabel.text = string.Format("Tap Screen");
        // Needs a TweenAlpha on the label.
        loadingLabel.GetComponent<TweenAlpha>().PlayForward();

    }

    public void Button_GameExit()
    {
        Application.Quit();
    }

    public void Button_GameExitCancle()
    {
        exitObj.SetActive(false);
        InputManager.Instance().Init_ESCAction(Progress_ShowExitGame);
    }
}
