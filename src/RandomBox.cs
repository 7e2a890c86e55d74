/*
 * Models a box that opens over a set number of minutes. Starting fixes an end time, and the checks
 * compare it with the clock. Gems are priced from the time left, and the time strings show either
 * the full duration before starting or the remainder after.
 */
using UnityEngine;
using System;

[System.Serializable]
public class RandomBox
{
    int boxID;
    bool boxDismantling;
    readonly float boxOpeningTime;

    DateTime openStartTimer = DateTime.MinValue;
    DateTime openEndTime = DateTime.MaxValue;

    public RandomBox(int id, float openTime)
    {
        boxID = id;
        boxDismantling = false;
        boxOpeningTime = openTime;
    }

    public void Set_Minutes(float addMin)
    {
        // Pulls the end time earlier by addMin minutes; if called before starting, the start call
        // overwrites it.
        openEndTime = openEndTime.AddMinutes(-addMin);
    }

    public bool Check_CanOpen()
    {
        // Check_OpenFinish is false whenever the box is not opening, so this result equals not
        // opening.
        if (Check_IsOpening())
        {
            return false;
        }

        if (Check_OpenFinish())
        {
            return false;
        }
        return true;
    }

    public bool Check_IsOpening()
    {
        return boxDismantling;
    }

    public bool Check_OpenFinish()
    {
        if(!Check_IsOpening())
        {
            return false;
        }

        return DateTime.Now >= openEndTime;
    }

    public void Progress_StartRandomBoxOpen()
    {
        // The first start time is kept, so a repeated start recomputes the same end time and drops
        // earlier Set_Minutes cuts.
        if (openStartTimer == DateTime.MinValue)
        {
            openStartTimer = DateTime.Now;
        }

        openEndTime = openStartTimer;
        openEndTime = openEndTime.AddMinutes(boxOpeningTime);

        boxDismantling = true;
    }

    public int Get_BoxOpenGemCost()
    {
        TimeSpan leftSpan = openEndTime - DateTime.Now;
        // Example: 13 minutes left gives ceil(13 / 6) = 3 gems; any result at or below zero is
        // raised to 1.
        int tCost = (int)Math.Ceiling(leftSpan.TotalMinutes / 6f);

        if (tCost <= 0)
        {
            tCost = 1;
        }

        return tCost;
    }

    public string Get_LeftTime()
    {

        if (!boxDismantling)
        {
            // Before opening, the full duration is shown; 90 minutes gives 01:30:00.
            TimeSpan tFakeLeftTimeSpan = TimeSpan.FromMinutes(boxOpeningTime);

            var tHours = (int)tFakeLeftTimeSpan.TotalHours;
            var tMinutes = (float)tFakeLeftTimeSpan.TotalMinutes % 60;
            var tSeconds = tFakeLeftTimeSpan.Seconds % 3600f % 60f;
            return  tHours.ToString("00") + ":" + tMinutes.ToString("00") + ":" + tSeconds.ToString("00");

        }

        TimeSpan leftSpan = openEndTime - DateTime.Now;

        // Hours come from the total hours, minutes and seconds from the span's components, so 1
        // day 2 h 5 min shows 26:05:00.
        var Hours = (int)leftSpan.TotalHours % 3600f;
        var Minutes = leftSpan.Minutes % 3600f % 60f;
        var Seconds = leftSpan.Seconds % 3600f % 60f;


        return Hours.ToString("00") + ":" + Minutes.ToString("00") + ":" + Seconds.ToString("00");
    }

    public string Get_LeftSecondTime()
    {
        if (!boxDismantling)
        {
            TimeSpan tFakeLeftTimeSpan = TimeSpan.FromMinutes(boxOpeningTime);

            float tHours = (int)tFakeLeftTimeSpan.TotalHours;
            float tMinutes = (float)tFakeLeftTimeSpan.TotalMinutes % 60;
            // Before opening, the seconds always show 00.
            return tHours.ToString("00") + ":" + tMinutes.ToString("00") + ":" + "00";

        }
        else
        {
            TimeSpan leftSpan = openEndTime - DateTime.Now;

            float Hours = (int)leftSpan.TotalHours % 3600f;
            float Minutes = leftSpan.Minutes % 3600f % 60f;
            float Seconds = leftSpan.Seconds % 3600f % 60f;

            return Hours.ToString("00") + ":" + Minutes.ToString("00") + ":" + Seconds.ToString("00");
        }
    }

    public int Get_BoxID()
    {
        return boxID;
    }


}
