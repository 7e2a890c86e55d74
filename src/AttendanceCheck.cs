/*
 * Keeps a daily reward streak as a day index within a week plus a capped week count, gated by the
 * midnight of the last claim.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AttendanceCheck
{
    DateTime checkTime = DateTime.MinValue;
    public int week;
    public int obtainDay;

    public AttendanceCheck()
    {
    }

    public bool Check_NewDay()
    {
        // Set_NewDay stores midnight, so this turns true from the next midnight on.
        return (checkTime.AddDays(1) <= DateTime.Now);
    }

    public void Set_NewDay()
    {
        checkTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
    }

    public void Progress_NextDay()
    {
        obtainDay++;
        if (obtainDay >= 7)
        {
            obtainDay = 0;
            week++;
            // From week 3, day 6: the day wraps to 0 and the week stays at 3.
            if (week >= 4)
            {
                week = 3;
            }
        }
        Set_NewDay();
    }

    public int Get_Day()
    {
        return (obtainDay >= 8) ? 0 : obtainDay;
    }

    public int Get_Week()
    {
        return (week >= 4) ? 3 : week;
    }
}
