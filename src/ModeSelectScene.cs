/*
 * Drives the mode select screen: curSelectBtn points at either the single or the multi button, the
 * stick events flip it and redraw both sprites, and the O button starts a fade whose end calls the
 * method named by KEY_LOAD_NEXT_SCENE. LoadNextScene then opens the multiplayer setting scene, the
 * select scene, or, while the tutorials are unfinished, the loading scene with a NextSceneInfo
 * object carried across the load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ModeSelectScene : BaseScene
{
    [SerializeField]
    private UISprite multyBtn;
    [SerializeField]
    private UISprite singleBtn;

    public UISprite curSelectBtn;

    [SerializeField]
    private UILabel ps4CursorLabel;

    [SerializeField]
    private UILabel ps4OBtnLabel;

    // Use this for initialization
    void Awake ()
    {
        ItemDB.Get_Instance();
        ItemDB.Set_Load();
    }
        
    void Start()
    {
        // Single player is the default selection.
        curSelectBtn = singleBtn;
        UpdateUIButtons();

        ps4CursorLabel.gameObject.SetActive(false);
        ps4OBtnLabel.gameObject.SetActive(false);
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

    public void ChangePreviousScene()
    {
        Invoke( "FadeOutPreviousScene", fadeInDuration + showDuration );
    }

    public void FadeOutPreviousScene()
    {
        FadeOut( fadeOutDuration, "LoadPreviousScene" );
    }

    /// <summary>
    /// Reached by name from FadeOutPreviousScene after ChangePreviousScene's delay and fade, and
    /// returns to the title scene.
    /// </summary>
    void LoadPreviousScene()
    {
            SceneManager.LoadScene( KeyEnum.GetKeyValue < KEY_SCENE_LIST > ( KEY_SCENE_LIST.KEY_TITLE_SCENE ) );

    }

    public void LoadNextScene()
    {
        // Compared by reference, so curSelectBtn must hold one of the two serialized sprites for
        // any branch to run.
        if(curSelectBtn == multyBtn)
        {
            SceneManager.LoadScene( KeyEnum.GetKeyValue<KEY_SCENE_LIST>( KEY_SCENE_LIST.KEY_MULTY_PLAYER_CHAR_SETTING_SCENE ) );
        }
        else if (curSelectBtn == singleBtn)
        {
            if( ItemDB.Check_TutorialFinished_All() == false )
            {
                GameObject nextSceneInfoPrefab = Resources.Load("Prefabs/NextSceneInfo") as GameObject;
                GameObject nextSceneInfoObj = Instantiate(nextSceneInfoPrefab);
                NextSceneInfo nextSceneInfo = nextSceneInfoObj.GetComponent<NextSceneInfo>();
                // The name matters: NowLoadingScene finds this object by type and then destroys
                // the GameObject called "NextSceneInfo".
                nextSceneInfo.name = "NextSceneInfo";
                nextSceneInfo.SetNextScene(NextSceneInfo.NextScene.NextScene_Tutorial);
                // Keeps the object alive through the scene load so the loading scene can read the
                // tutorial target from it.
                Object.DontDestroyOnLoad(nextSceneInfo);
                SceneManager.LoadScene( KeyEnum.GetKeyValue<KEY_SCENE_LIST>( KEY_SCENE_LIST.KEY_LOADING_SCENE ) );
            }
            else
                SceneManager.LoadScene( KeyEnum.GetKeyValue<KEY_SCENE_LIST>( KEY_SCENE_LIST.KEY_SELECT_SCENE ) );
        }
    }

    public void StickLeftEvent()
    {
        // With only two options, left and right both simply toggle the selection.
        if(curSelectBtn == multyBtn)
        {
            curSelectBtn = singleBtn;
        }
        else if(curSelectBtn == singleBtn)
        {
            curSelectBtn = multyBtn;
        }
        UpdateUIButtons();
    }

    public void StickRightEvent()
    {
        if (curSelectBtn == multyBtn)
        {
            curSelectBtn = singleBtn;
        }
        else if (curSelectBtn == singleBtn)
        {
            curSelectBtn = multyBtn;
        }
        UpdateUIButtons();
    }

    public void PressOButtonEvent()
    {
        if(curSelectBtn == multyBtn)
        {
        }
        else if (curSelectBtn == singleBtn)
        {
        }
        
        ChangeScene();
    }

    private void UpdateUIButtons()
    {
        // Both sprites are reset to off first, so exactly one shows on when curSelectBtn is one of
        // them, and none otherwise.
        multyBtn.spriteName = "MS select_multi off";
        singleBtn.spriteName = "MS select_single off";

        if (curSelectBtn == multyBtn)
        {
            multyBtn.spriteName = "MS select_multi on";
        }
        else if (curSelectBtn == singleBtn)
        {
            singleBtn.spriteName = "MS select_single on";
        }
    }

    public void BigTouchBtn()
    {
        // Skips the fade and the tutorial check and opens the select scene at once.
        SceneManager.LoadScene( KeyEnum.GetKeyValue<KEY_SCENE_LIST>( KEY_SCENE_LIST.KEY_SELECT_SCENE ) );
    }
}
