using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Race set-up handed from the loading screens to the race scene. It lives on its own object that
/// survives scene loads, and is made again on first use after it is destroyed.
/// </summary>
public class GameStruct : MonoBehaviour
{
    static GameStruct instance;

    public static GameStruct Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject structObj = new GameObject(Defines.StrCommon.GameStructStr);
                instance = structObj.AddComponent<GameStruct>();
                DontDestroyOnLoad(structObj);
            }
            return instance;
        }
    }

    public int wantedPlayerCount = 1;
    // Each player's multi-race cloth index.
    public Dictionary<PlayerNum, int> startPlayerInfo = new Dictionary<PlayerNum, int>();
    public RIDING_GAME_MODE mode;

    public int chapterIndex;
    public int stageIndex;
    public int woldIndex;

    void Awake()
    {
        instance = this;
    }

    public bool Check_GameMode(RIDING_GAME_MODE checkMode)
    {
        return mode == checkMode;
    }
}
