/*
 * Keeps ten chapters keyed 0 to 9 and forwards stage clears, chapter starts and best times to the
 * matching ChapterData; clearing a stage unlocks the next stage, and clearing a whole chapter
 * starts the following one.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class ChapterInfoContainer
{
    public Dictionary<int, ChapterData> chapters = new Dictionary<int, ChapterData>();

    public ChapterInfoContainer()
    {
        for (int i = 0; i < 10; i++)
        {
            chapters.Add(i, new ChapterData());
        }
    }


    public void Set_StageClear(int chapterIndex, int stageIndex, int clearRank)
    {
        if (chapters.ContainsKey(chapterIndex))
        {
            chapters[chapterIndex].Set_StageClear(stageIndex, clearRank);
            // An index past the last stage is ignored by Set_StageUnlock, so clearing stage 4 of
            // five unlocks nothing here.
            chapters[chapterIndex].Set_StageUnlock(++stageIndex);
        }

        if (chapters[chapterIndex].Check_IsChapterClear())
        {
            // For chapter 9 the key 10 is absent, so Set_ChapterPlayable does nothing.
            Set_ChapterPlayable(chapterIndex + 1);
        }
    }

    public void Set_ChapterPlayable(int chapterIndex)
    {
        if (chapters.ContainsKey(chapterIndex))
        {
            chapters[chapterIndex].Progress_ChapterStart();
        }
    }
    
    public int Get_LastNotClearChapter()
    {
        //키 순서대로 검색 할 것.
        foreach (var chapter in chapters)
        {
            ChapterData data = chapter.Value;
            if (data.Check_ChapterUnlock() && !data.Check_IsChapterClear())
            {
                return chapter.Key;
            }
        }
        // 0 when no unlocked chapter is still uncleared.
        return 0;
    }

    public void Set_ChapterBestTime(int chapterIndex, long time)
    {
        if (chapters.ContainsKey(chapterIndex))
        {
            chapters[chapterIndex].Set_BestTime(time);
        }
    }
}
