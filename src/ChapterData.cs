/*
 * Holds a chapter's progress: its own unlock state, stages that start as five, each with unlock,
 * clear rank and effect flags, and a best time in milliseconds. Clearing and unlocking go through
 * a stage index with an upper bound check. The queries scan stages in order to find the first
 * unfinished one, whether all are cleared, and which unlock effects were shown.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

#region ChapterData
[System.Serializable]
public class ChapterData
{
    /// <summary>
    /// long.MaxValue marks that no time has been recorded; Get_BestTime shows it as dashes.
    /// </summary>
    long bestTime = long.MaxValue;
    public UnLockData unlockData = new UnLockData();
    public List<StageData> stageDataList = new List<StageData>();
    public ChapterData()
    {
        for (int i = 0; i < 5; i++)
        {
            stageDataList.Add(new StageData());
        }
        bestTime = long.MaxValue;
    }
    public void Set_BestTime(long time)
    {
        // Keeps only the smallest time, so a slower run never replaces a faster one.
        if (time < bestTime)
        {
            bestTime = time;
        }
    }

    public string Get_BestTime()
    {
        if(bestTime == long.MaxValue)
        {
            return "--:--:--";
        }

        long tMin = 0;
        long tSec = 0;
        long tMsec = 0;

        // Example: 83456 ms gives 83 s, shown as 01:23:45. Minutes are taken modulo 60, so 3723000
        // ms shows 02:03:00 with the hour dropped.
        long tSecond = bestTime / 1000;
        tMin = (tSecond % 3600) / 60;

        tSec = tSecond % 3600 % 60;

        tMsec = bestTime % 1000;
        tMsec /= 10;

        return string.Format("{0:D2}:{1:D2}:{2:D2}", tMin, tSec, tMsec);
    }

    public void Set_StageClear(int stageIndex, int clearRank)
    {
        if (stageDataList.Count > stageIndex)
        {
            stageDataList[stageIndex].unlockData.Set_Clear(clearRank);
        }
    }
    public void Set_StageUnlock(int stageIndex)
    {
        if (stageDataList.Count > stageIndex)
        {
            stageDataList[stageIndex].unlockData.Set_Unlock();
        }
    }
    public void Set_ChapterUnlock()
    {
        unlockData.Set_Unlock();
        Set_StageUnlock(0);
    }

    public int Get_StageLength()
    {
        return Get_StageClearData().Length;
    }
    /// <summary>
    /// Returns one entry per stage: true up to the first locked stage, then false for it and every
    /// later one, so its length always equals the stage count.
    /// </summary>
    bool[] Get_StageClearData()
    {
        List<bool> clear = new List<bool>();
        for (int i = 0; i < stageDataList.Count; i++)//스테이지 판단 
        {


            if (!stageDataList[i].unlockData.Check_Unlock())//어느 스테이지까지 깼는지 판단
            {
                for (int j = i; j < stageDataList.Count; j++)
                {
                    clear.Add(false);
                }
                break;
            }
            clear.Add(stageDataList[i].unlockData.Check_Unlock());
        }

        return clear.ToArray();
    }

    /// <summary>
    /// Only unlocked stages contribute, so the result can be shorter than the stage list, and its
    /// indices match stages only while the unlocked ones come first.
    /// </summary>
    public bool[] Get_StageUnlockShow()
    {
        List<bool> unlockShow = new List<bool>();

        for (int i = 0; i < stageDataList.Count; i++)//스테이지 판단 
        {
            if (stageDataList[i].unlockData.Check_Unlock())
            {
                unlockShow.Add(stageDataList[i].unlockData.Check_UnlockShow());
            }
        }

        return unlockShow.ToArray();
    }


    public int Get_NotClearMapIndex()
    {
        for (int i = 0; i < stageDataList.Count; i++)//스테이지 판단 
        {
            UnLockData tUnlockData = stageDataList[i].unlockData;

            if (tUnlockData.Check_Unlock() && !tUnlockData.Check_Clear())
            {
                return i;
            }
        }
        // When every unlocked stage is cleared, or none is unlocked, index 4 is returned.
        return 4;
    }

    public bool Check_IsChapterClear()
    {
        // Get_StageLength equals the stage count, so every stage must have a nonzero clear rank,
        // locked ones included.
        for (int i = 0; i < Get_StageLength(); i++)
        {
            if (!stageDataList[i].unlockData.Check_Clear())
            {
                return false;
            }
        }

        return true;
    }

    public bool Check_ChapterUnlock()
    {
        return unlockData.Check_Unlock();
    }

    public void Progress_ChapterStart()
    {
        // Same effect as Set_ChapterUnlock, but it checks that the list is not empty instead of
        // going through the index check.
        unlockData.Set_Unlock();
        if(stageDataList.Count > 0)
        {
            stageDataList[0].unlockData.Set_Unlock();
        }
    }
}

[System.Serializable]
public class StageData
{
    public UnLockData unlockData = new UnLockData();
}

[System.Serializable]
public class UnLockData
{
    public int clear;
    public bool unlock;
    public bool unlockEffectShow;
    public UnLockData()
    {
        clear = 0;
        unlock = false;
        unlockEffectShow = false;
    }
    public int Get_ClearRank()
    {
        return clear;
    }

    public void Set_Clear(int value)
    {
        if (clear <= value)
        {
            clear = value;
        }
    }

    public void Set_Unlock()
    {
        unlock = true;
    }

    public bool Check_Clear()
    {
        // Any nonzero rank, negative included, counts as cleared.
        if (clear == 0)
        {
            return false;
        }
        return true;
    }
    public bool Check_Unlock()
    {
        return unlock;
    }
    public bool Check_UnlockShow()
    {
        return unlockEffectShow;
    }

}
#endregion
