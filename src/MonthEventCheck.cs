/*
 * Tracks a monthly purchase stamped at the first of its month, and a per-day hide flag stamped at
 * midnight.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MonthEventCheck
{
    DateTime purchedTime = DateTime.MinValue;
    DateTime dontShowTime = DateTime.MinValue;
    public bool purched;

    public MonthEventCheck()
    {
    }

    public bool Check_NewMonth()
    {
        // A purchase on the 20th stamps the 1st, so this turns true on the 1st of the next month.
        return (purchedTime.AddMonths(1) <= DateTime.Now);
    }

    public bool Check_Purched()
    {
        return purched;
    }

    public void Progress_Purch()
    {
        purchedTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 0, 0, 0);
        purched = true;
    }


    public void Progress_DontShowDay()
    {
        dontShowTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
    }

    public void Progress_ShowDay()
    {
        // MinValue makes Check_ShowDay true at once.
        dontShowTime = DateTime.MinValue;
    }

    public bool Check_ShowDay()
    {
        return (dontShowTime.AddDays(1) <= DateTime.Now);
    }
}
