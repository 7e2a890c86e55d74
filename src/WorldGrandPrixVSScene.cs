/*
 * Sets up the matchup screen before a world grand prix race. Start reads NextSceneInfo and the
 * chosen enemy index, sets the shared GameStruct to one player in WORLD_GRAND_PRIX mode, shows one
 * of two enemy models and fills both name labels. Three seconds later it loads Santorini in the
 * background, adds the world map scene once that load reaches 0.9, and then lets Santorini
 * activate. ChangeScene and FadeOut chain a delayed fade into a load step through method names
 * stored as strings.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WorldGrandPrixVSScene : BaseScene
{

    [Header("이름 라벨")]
    [SerializeField]
    private UILabel bossLabel;
    [SerializeField]
    private UILabel playerLabel;

    private NextSceneInfo nextSceneInfo;

    [Header("모델 데이터")]

    [SerializeField]
    private LoadingAssembly aiModel, oldManModel;
    public LoadingAssembly playerModel;

    private AsyncOperation map1;

    // Start is called before the first frame update
    void Start()
    {
        nextSceneInfo = GameObject.FindObjectOfType<NextSceneInfo>();

        // If the scene has no NextSceneInfo, Start stops here, so GameStruct is left unset, the
        // models and labels are not set up and the preload is never scheduled.
        if( nextSceneInfo == null)
        {
            return;
        }

        GameStruct.Instance.wantedPlayerCount = 1;
        GameStruct.Instance.startPlayerInfo.Add(PlayerNum.Player_Num1, 0);
        GameStruct.Instance.mode = RIDING_GAME_MODE.WORLD_GRAND_PRIX;

        int enemyIdx = GlobalDataManager.GetInstance().iEnemyCharIdx;
        GameStruct.Instance.woldIndex = enemyIdx;

        // Exactly one model is shown: any index other than 29000001 uses aiModel, while 29000001
        // uses oldManModel, whose Animator also gets the bool "1" set.
        if ( enemyIdx != 29000001)
        {
            aiModel.gameObject.SetActive(true);
            oldManModel.gameObject.SetActive(false);

            aiModel.Set_BossKey(enemyIdx);
            aiModel.Init_Character();
        }
        else
        {
            aiModel.gameObject.SetActive(false);
            oldManModel.gameObject.SetActive(true);

            oldManModel.Set_BossKey(enemyIdx);
            oldManModel.Init_Character();

            oldManModel.GetComponent<Animator>().SetBool("1", true);
        }

        bossLabel.TextKey = GlobalDataManager.Get_BossNameKey(enemyIdx);
        playerModel.Init_Character();
        playerLabel.TextKey= GlobalDataManager.Get_CharacterNameKey();

        // Invoke finds PreLoadNextScene by its name, so renaming that method is not caught at
        // compile time.
        Invoke("PreLoadNextScene", 3f);
    }

    public override void ChangeScene()
    {
        // Waits the base class's fadeInDuration plus showDuration, then calls the method named by
        // the KEY_FADE_OUT string.
        Invoke(KeyEnum.GetKeyValue<KEY_METHOD_LIST>(KEY_METHOD_LIST.KEY_FADE_OUT), fadeInDuration + showDuration);
    }

    public void FadeOut()
    {
        FadeOut(fadeOutDuration, KeyEnum.GetKeyValue<KEY_METHOD_LIST>(KEY_METHOD_LIST.KEY_LOAD_NEXT_SCENE));
    }

    public void PreLoadNextScene()
    {
        StartCoroutine(Progress_LoadSantorini());
    }

    IEnumerator Progress_LoadSantorini()
    {

        map1 = SceneManager.LoadSceneAsync("Santorini", LoadSceneMode.Single);
        map1.allowSceneActivation = false;

        // While activation is held, progress stops at 0.9, so the loop waits, once per frame, for
        // that point rather than for 1.0.
        while ( map1.progress < 0.9f )
        {
            yield return null;
        }

        SceneManager.LoadScene(nextSceneInfo.Get_WorldMapName(), LoadSceneMode.Additive);

        map1.allowSceneActivation = true;
    }

    IEnumerator LoadNewScene()
    {

        // Uses the same load-and-hold pattern for World_0, releasing activation at 0.9 with no
        // additive scene in between.
        AsyncOperation async = SceneManager.LoadSceneAsync("World_0", LoadSceneMode.Single);
        async.allowSceneActivation = false;

        while( async.progress < 0.9f)
        {
            yield return null;
        }

        async.allowSceneActivation = true;
    }
}
