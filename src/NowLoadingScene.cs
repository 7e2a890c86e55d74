/*
 * Shows a random tip texture, reads the NextSceneInfo object left by the previous scene to set
 * GameStruct up for one player and the matching race mode, then destroys that object. It loads the
 * Santorini map with activation held, moving the loading bar with the load's progress, and at 0.9
 * loads the follow-up scene additively and releases the map.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;

public class NowLoadingScene : BaseScene
{
    [SerializeField]
    private UISlider loadingBar;

    [Header("로딩씬 텍스쳐")]
    [SerializeField]
    private UITexture loadingTextrue;

    [Header("로딩 씬에서 나올 툴팁 텍스쳐")]
    [SerializeField]
    private Texture[] loadingTextuers;

    bool toHome = false;

    NextSceneInfo nextSceneInfo;

    void Awake()
    {
        loadingBar.value = 0;
    }

    // Use this for initialization
    void Start()
    {
        // Random.Range with ints excludes the upper bound, so three textures give index 0, 1 or 2.
        var random = UnityEngine.Random.Range(0, loadingTextuers.Length);
        loadingTextrue.mainTexture = loadingTextuers[random];

        // The previous scene must leave a NextSceneInfo; without one, Check_NextScene is called on
        // null and throws.
        nextSceneInfo = GameObject.FindObjectOfType<NextSceneInfo>();

        GameStruct.Instance.wantedPlayerCount = 1;
        // Add throws if Player_Num1 is already in the dictionary; leaving a race (home or title)
        // ends GameStruct, so each race set-up starts from a fresh one.
        GameStruct.Instance.startPlayerInfo.Add(PlayerNum.Player_Num1, 0);

        // If none of the three targets match, mode keeps its earlier value.
        if( nextSceneInfo.Check_NextScene( NextSceneInfo.NextScene.NextScene_PVE4Play ) )
        {
            GameStruct.Instance.mode = RIDING_GAME_MODE.PVE_4PLAYER;
        }
        else if (nextSceneInfo.Check_NextScene(NextSceneInfo.NextScene.NextScene_WorldGrandPrix))
        {
            GameStruct.Instance.mode = RIDING_GAME_MODE.WORLD_GRAND_PRIX;
            // World grand prix also copies iEnemyCharIdx into woldIndex.
            GameStruct.Instance.woldIndex = GlobalDataManager.GetInstance().iEnemyCharIdx;
        }
        else if (nextSceneInfo.Check_NextScene(NextSceneInfo.NextScene.NextScene_FreeMode))
        {
            GameStruct.Instance.mode = RIDING_GAME_MODE.FREE_MODE;
        }

        Destroy(GameObject.Find("NextSceneInfo"));

        StartCoroutine(Progress_LoadSantorini());
    }

    // Update is called once per frame
    void Update()
    {
        if (loadingBar.value >= 1f)
            return;
    }

    //----------------------------------------------------------------------
    public override void ChangeScene()
    {

        Invoke(KeyEnum.GetKeyValue<KEY_METHOD_LIST>(KEY_METHOD_LIST.KEY_FADE_OUT),
            fadeInDuration + showDuration);

    }


    //----------------------------------------------------------------------
    public void FadeOut()
    {
        FadeOut(fadeOutDuration
            , KeyEnum.GetKeyValue<KEY_METHOD_LIST>(KEY_METHOD_LIST.KEY_LOAD_NEXT_SCENE));
    }

    private IEnumerator Progress_LoadSantorini()
    {
        AsyncOperation map1 = SceneManager.LoadSceneAsync("Santorini");
        map1.allowSceneActivation = false;

        // Progress stops at 0.9 while activation is held, so the bar ends near 0.9 here and is set
        // to 1 below.
        while (map1.progress < 0.9f)
        {
            loadingBar.value = map1.progress;
            yield return null;
        }

        loadingBar.value = 1f;

        // The follow-up scene is loaded additively on top of the map, then the map is let in.
        SceneManager.LoadScene(nextSceneInfo.GetNextSceneName(), LoadSceneMode.Additive);
        map1.allowSceneActivation = true;
    }
}
