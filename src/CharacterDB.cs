/*
 * Holds one character's saved state as a serializable object: level and experience, items with
 * their own UIDs, resources keyed by item key, containers for chapters, statistics, boxes, gym and
 * tasks, and unread counts. Creating one makes chapter 0 playable. The task list is built from the
 * task table when the object is made, so the table must be loaded before any CharacterDB is
 * created.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One character's saved progress: level, items and resources, chapters, statistics and boxes.
/// </summary>
[Serializable]
public class CharacterDB
{
    public int bodyID;

    int level = 1;
    int totalExp;

    public int usePassiveItem;
    public SkillManager skillManager = new SkillManager();
    public ChapterInfoContainer chapterDataContainer = new ChapterInfoContainer();
    public StatisticsContainer statisticsContainer = new StatisticsContainer();
    public RandomBoxContainer randomBoxContainer = new RandomBoxContainer();
    public InGameStatData inGameStatData = new InGameStatData();

    public List<ItemData> items = new List<ItemData>();
    // Gold, cash and enchant materials, by item key.
    public Dictionary<int, int> resources = new Dictionary<int, int>();
    public bool basicItemInserted;
    /// <summary>
    /// Next UID for Add_Item to hand out. It starts at 1 and only grows, so a removed item's UID is
    /// not handed out again.
    /// </summary>
    int nextItemUID = 1;

    public int newMailCount;
    public int newAchievementCount;
    // 0 until a world grand prix boss is cleared.
    public int lastClearBossKey;
    /// <summary>
    /// Starts at long.MaxValue so that Set_FreeModeRecord keeps any first time below it.
    /// </summary>
    public long freeModeRecord = long.MaxValue;
    public GymManager gymManager = new GymManager();
    // One task slot per row of the task table.
    public List<TaskData> taskDatas = TableManager.GetInstance().Get_CharTaskIDs().ConvertAll(taskID => new TaskData(taskID));

    public CharacterDB(int body)
    {
        bodyID = body;
        chapterDataContainer.Set_ChapterPlayable(0);
    }

    public int Get_Level()
    {
        return level;
    }

    /// <summary>
    /// Two digits at least, so 7 shows as "07".
    /// </summary>
    public string Get_LevelString()
    {
        return level.ToString("00");
    }

    public int Get_TotalExp()
    {
        return totalExp;
    }

    public bool Check_NewMail()
    {
        return newMailCount > 0;
    }

    public bool Check_NewAchievement()
    {
        return newAchievementCount > 0;
    }

    public bool Check_BoxOpenFinish()
    {
        return randomBoxContainer.Check_OpenFinishBoxExist();
    }

    public WorldGrandPrixBossData Get_LastBossClearData()
    {
        return TableManager.GetInstance().Get_WorldGrandPrixBossData(lastClearBossKey);
    }

    public ChapterInfoContainer Get_ChapterManager()
    {
        return chapterDataContainer;
    }

    public void Set_ChapterClear(int chapterIndex, int stageIndex, int clearRank)
    {
        chapterDataContainer.Set_StageClear(chapterIndex, stageIndex, clearRank);
    }

    /// <summary>
    /// Keeps the fastest free-mode time.
    /// </summary>
    public void Set_FreeModeRecord(long time)
    {
        if (time < freeModeRecord)
        {
            freeModeRecord = time;
        }
    }

    public void Add_StatisticsValue(E_STATISTICS_KEY key, int value)
    {
        statisticsContainer.Add_Value(key, value);
    }

    #region Items

    public void Add_Item(ItemData item)
    {
        // Sets the UID before adding, replacing any UID the item already had. The first item gets
        // 1 and the next gets 2.
        item.uID = nextItemUID++;
        items.Add(item);
    }

    public void Remove_Item(int uID)
    {
        // Removes every item with that UID. An unknown UID removes nothing.
        items.RemoveAll(item => item.uID == uID);
    }

    public int Get_Resource(int key)
    {
        int amount;
        return resources.TryGetValue(key, out amount) ? amount : 0;
    }

    public void Add_Resource(int key, int amount)
    {
        // A missing key reads as 0, so adding 50 to an unseen key stores 50, and adding -20 after
        // that stores 30.
        resources[key] = Get_Resource(key) + amount;
    }

    #endregion
}
