/*
 * Tracks one task's remaining daily uses, capped at 3 and refilled once per calendar day, together
 * with its cooldown end time; TaskCoolTimeData holds a separate fixed end time counted in seconds.
 * progressTime is shared by the cooldown and by Progress_TaskCountRefresh, so setting a cooldown
 * also changes when that refresh fires.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using UnityEngine;

[Serializable]
public class TaskData
{
    #region ConstData

    public int iCurTaskID;

    [Range(0, 3)]
    private int currentCount;

    public int maxCount = 3;
    public float coolTime;
    public DateTime progressTime;

    #endregion

    #region const data
    public List<int> taskIdList = new List<int>();

    #endregion
    [OptionalField()]
    public bool todayRefill = false;
    [OptionalField()]//새벽 0시 간을 체킹하여 하루가 지나면 새로운 퀘스트활성 다시 3으로 set
    public DateTime prevRefillTime = DateTime.MinValue;


    public TaskData()
    {
    }

    public TaskData(int taskID) { iCurTaskID = taskID; }

    #region Count
    public int Get_Count()
    {
        // Refills once a day has passed since the stored midnight; stamping today's midnight makes
        // the next refill start at the following midnight.
        if (prevRefillTime.AddDays(1) <= DateTime.Now)
        {
            Set_Count(3);
            todayRefill = true;
            prevRefillTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
        }
        // Clamps to 0..3, which also covers a maxCount above 3 set by Progress_TaskCountRefresh.
        if (currentCount < 0)
        {
            currentCount = 0;
        }
        else if (currentCount > 3)
        {
            currentCount = 3;
        }

        return currentCount;
    }
    public void Set_Count(int amount)
    {
        currentCount = amount;

        if (currentCount > 3)
        {
            currentCount = 3;
        }
        else if (currentCount < 0)
        {
            currentCount = 0;
        }
    }

    public void Progress_TaskCountRefresh()
    {
        // Fires when the year, month or day of progressTime is below today's, each compared
        // separately; a cooldown stamped in the future can hold it off.
        if (progressTime.Year < DateTime.Now.Year || progressTime.Month < DateTime.Now.Month || progressTime.Day < DateTime.Now.Day)
        {
            progressTime = DateTime.Now;
            currentCount = maxCount;
        }
    }

    #endregion

    public int Get_TaskIdx()
    {
        return iCurTaskID;
    }

    public HOME_ROOM Get_Room()
    {
        // The table lookup goes from the task's type to its room.
        int roomtype = TableManager.GetInstance().GetCharTaskData(Get_TaskIdx()).iTaskTpye;
        return TableManager.GetInstance().Get_Room(roomtype);
    }


    //cooltime
    public void Set_CoolTime(float time)
    {
        coolTime = time;
        progressTime = DateTime.Now.ToLocalTime();
        progressTime = progressTime.AddMinutes(coolTime);
    }

    public bool Check_CoolTimeIsDone()
    {
        TimeSpan ts = progressTime - DateTime.Now.ToLocalTime();
        // The components of a positive span under one second are all zero, so 0.5 seconds left
        // already counts as done.
        if (ts.Minutes <= 0 && ts.Seconds <= 0 && ts.Hours <= 0 && ts.Days <= 0)
        {
            return true;
        }
        return false;
    }

    public float Get_CoolTime()
    {
        TimeSpan ts = progressTime - DateTime.Now.ToLocalTime();
        // Negative once the cooldown has passed.
        return (float)ts.TotalSeconds;
    }
}

#region 글로벌 쿨타임 관련 데이터
[Serializable]
public class TaskCoolTimeData
{
    DateTime finishTime;

    public TaskCoolTimeData(float time)
    {
        // time is in seconds here, whereas TaskData.Set_CoolTime takes minutes.
        finishTime = DateTime.Now.ToLocalTime().AddSeconds(time);
    }

    public bool Check_CoolTimeIsDone()
    {
        TimeSpan ts = finishTime - DateTime.Now.ToLocalTime();
        if (ts.TotalSeconds <= 0)
        {
            return true;
        }
        return false;
    }
    public float Get_CoolTime()
    {
        TimeSpan ts = finishTime - DateTime.Now.ToLocalTime();
        return (float)ts.TotalSeconds;
    }
}
#endregion
