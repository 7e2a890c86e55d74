/// <summary>
/// Run-wide choices shared between scenes: the current character, the boss faced and the stage to
/// continue from.
/// </summary>
public class GlobalDataManager
{
    static GlobalDataManager instance;

    public static GlobalDataManager GetInstance()
    {
        if (instance == null)
        {
            instance = new GlobalDataManager();
        }
        return instance;
    }

    public KEY_CHARACTER_LIST Set_CharacterEnum { get; set; }

    public int iEnemyCharIdx;

    public bool goNextStage;
    public int currentChapterIndex;
    public int currentStageIndex;

    public void Set_CurrentChapterAndStage(int chapterIndex, int stageIndex)
    {
        currentChapterIndex = chapterIndex;
        currentStageIndex = stageIndex;
    }

    /// <summary>
    /// A character's body ID is also its name text key.
    /// </summary>
    public static int Get_CharacterNameKey()
    {
        return (int)GetInstance().Set_CharacterEnum;
    }

    public static string Get_PortraitString()
    {
        return TableManager.GetInstance().Get_CharacterPortrait((int)GetInstance().Set_CharacterEnum);
    }

    /// <summary>
    /// Unknown bosses give key 0.
    /// </summary>
    public static int Get_BossNameKey(int enemyIdx)
    {
        WorldGrandPrixBossData boss = TableManager.GetInstance().Get_WorldGrandPrixBossData(enemyIdx);
        return boss == null ? 0 : boss.iNameKey;
    }
}
