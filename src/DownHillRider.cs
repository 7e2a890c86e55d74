using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The race scene's manager: makes a rider and its race data for each player from GameStruct,
/// starts the UI and the countdown, keeps the racing state and the race clock.
/// </summary>
public class DownHillRider : MonoBehaviour
{
    static DownHillRider instance;

    public static DownHillRider Instance
    {
        get { return instance; }
    }

    [SerializeField]
    private GameObject riderPrefab;
    [SerializeField]
    private Transform[] startPositions;
    [SerializeField]
    private float retireTimer = 3f;
    [SerializeField]
    private float restartFadeTime = 0.5f;

    public int iRiderCount;
    // The race clock; a stopwatch, so it ignores the time scale.
    public System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();

    RIDING_GAME_MODE gameMode;
    RacingState racingState = RacingState.Racing_Ready;
    List<PlayerRaceData> playerDataList = new List<PlayerRaceData>();
    GhostSaveObjMgr ghostSaveObjMgr = new GhostSaveObjMgr();
    int goalInCount;

    public GhostSaveObjMgr GhostSaveObjMgr
    {
        get { return ghostSaveObjMgr; }
    }

    public float GetRetireTimer
    {
        get { return retireTimer; }
    }

    void Awake()
    {
        instance = this;
        gameMode = GameStruct.Instance.mode;
        iRiderCount = Mathf.Max(1, GameStruct.Instance.wantedPlayerCount);
    }

    void Start()
    {
        Init_Riders();

        PlayUIManager.Instance.Init_PlayUI();
        PlayUIManager.Instance.SetRankUI();
        PlayUIManager.Instance.PlayTrafficEffect();
    }

    void Update()
    {
        if (racingState == RacingState.Raicng_Riding)
        {
            PlayUIManager.Instance.UpdateRaceTimer(iRiderCount, sw.ElapsedMilliseconds);
        }
    }

    /// <summary>
    /// One rider per wanted player, at its start position, dressed in its cloth index and given the
    /// current character's per-level stats. Each one's rank weight is registered from the start.
    /// </summary>
    void Init_Riders()
    {
        ItemDB.Init_CharacterStatTablePerLevel();
        for (int i = 0; i < iRiderCount; i++)
        {
            PlayerNum playerNum = (PlayerNum)(i + 1);
            int clothIdx;
            GameStruct.Instance.startPlayerInfo.TryGetValue(playerNum, out clothIdx);

            GameObject riderObj = Instantiate(riderPrefab);
            riderObj.name = "Rider" + Defines.PublicFunc.GetPlayerSuffix(playerNum);
            if (startPositions != null && i < startPositions.Length)
            {
                riderObj.transform.position = startPositions[i].position;
                riderObj.transform.rotation = startPositions[i].rotation;
            }

            RunnerControll runner = riderObj.GetComponent<RunnerControll>();
            PlayerRaceData playerData = new PlayerRaceData(playerNum, runner, riderObj.GetComponent<RiderControll>());
            playerData.bodyID = Get_RiderBodyID(playerData);
            playerDataList.Add(playerData);

            runner.Init_Player(this, playerNum, clothIdx);
            runner.Init_LvPerInGameStat(ItemDB.Get_CharacterDB().inGameStatData);
            PlayUIManager.Instance.dicRaceRankWeight[playerNum] = 0;
        }
    }

    /// <summary>
    /// The player's riders are the current character; the world grand prix's other rider is its
    /// boss (by name key); nothing names 4-player PvE's AI riders, so they have none (0).
    /// </summary>
    int Get_RiderBodyID(PlayerRaceData playerData)
    {
        if (playerData.Check_IsPlayer())
        {
            return ItemDB.Get_CharacterDB().bodyID;
        }
        if (Check_GameMode(RIDING_GAME_MODE.WORLD_GRAND_PRIX))
        {
            return GlobalDataManager.Get_BossNameKey(GlobalDataManager.GetInstance().iEnemyCharIdx);
        }
        return 0;
    }

    /// <summary>
    /// Once started (a frame after the course wakes them), each rider weighs its rank from base 0
    /// plus its distance from its start position, so the one farthest along ranks highest.
    /// </summary>
    IEnumerator Progress_SetRankWeight()
    {
        yield return null;
        for (int i = 0; i < playerDataList.Count; i++)
        {
            GameObject rankMarker = startPositions != null && i < startPositions.Length ? startPositions[i].gameObject : null;
            playerDataList[i].GetRunner.SetRankWeight(0, rankMarker);
        }
    }

    public RIDING_GAME_MODE Get_GameMode()
    {
        return gameMode;
    }

    public bool Check_GameMode(RIDING_GAME_MODE mode)
    {
        return gameMode == mode;
    }

    public bool Check_RacingState(RacingState state)
    {
        return racingState == state;
    }

    /// <summary>
    /// Riding starts the race clock and the rank weights.
    /// </summary>
    public void Set_RacingStateChange(RacingState state)
    {
        racingState = state;
        if (state == RacingState.Raicng_Riding)
        {
            sw.Start();
            StartCoroutine(Progress_SetRankWeight());
        }
    }

    /// <summary>
    /// After an arrival: the race ends once the player's rider is in (every rider in multi-player),
    /// which stops the panels' clock; the stopwatch times the riders still out and stops at the last.
    /// </summary>
    public void Progress_CheckRaceEnd(bool player)
    {
        if (goalInCount >= iRiderCount)
        {
            sw.Stop();
        }
        if (goalInCount >= iRiderCount || (player && !Check_GameMode(RIDING_GAME_MODE.MULTY_GAME)))
        {
            Set_RacingStateChange(RacingState.Racing_Ending);
        }
    }

    public int GetRiderCount()
    {
        return iRiderCount;
    }

    public PlayerRaceData GetPlayerData(PlayerNum playerNum)
    {
        return GetPlayerData((int)playerNum - 1);
    }

    public PlayerRaceData GetPlayerData(int index)
    {
        if (index < 0 || index >= playerDataList.Count)
        {
            return null;
        }
        return playerDataList[index];
    }

    public List<PlayerRaceData> GetPlayerDataList()
    {
        return playerDataList;
    }

    /// <summary>
    /// The next place in arrival order.
    /// </summary>
    public int Progress_AddGoalIn()
    {
        return ++goalInCount;
    }

    public long CallGetResultTime()
    {
        return sw.ElapsedMilliseconds;
    }

    public void DestroyPlayerObject()
    {
        for (int i = 0; i < playerDataList.Count; i++)
        {
            Destroy(playerDataList[i].GetRunner.gameObject);
        }
        playerDataList.Clear();
    }

    public void DestroyGameStruct()
    {
        Destroy(GameStruct.Instance.gameObject);
    }

    /// <summary>
    /// Loads the map (the active scene) and the scenes added on it at set-up again after the fade;
    /// GameStruct keeps the set-up.
    /// </summary>
    public void PushRestartGame()
    {
        // The pause menu offers it too, which leaves the time scale near 0.
        Time.timeScale = 1f;
        StartCoroutine(Progress_RestartGame());
    }

    IEnumerator Progress_RestartGame()
    {
        yield return new WaitForSeconds(restartFadeTime);
        string map = SceneManager.GetActiveScene().name;
        List<string> addedScenes = new List<string>();
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            if (SceneManager.GetSceneAt(i).name != map)
            {
                addedScenes.Add(SceneManager.GetSceneAt(i).name);
            }
        }
        SceneManager.LoadScene(map);
        foreach (string sceneName in addedScenes)
        {
            SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
        }
    }

    public IEnumerator GoHomeScene()
    {
        yield return null;
        DestroyGameStruct();
        SceneManager.LoadScene(KeyEnum.GetKeyValue(KEY_SCENE_LIST.KEY_HOME_SCENE));
    }

    public IEnumerator GoMultyPlayerSettingScene()
    {
        yield return null;
        SceneManager.LoadScene(KeyEnum.GetKeyValue(KEY_SCENE_LIST.KEY_MULTY_PLAYER_CHAR_SETTING_SCENE));
    }
}
