/*
 * Tracks a visit count and a stat bonus for each of six fixed gym keys. Every fifth recorded visit
 * resets the count, raises the bonus by one and calls Progress_GymStatupLabel on the home scene's
 * current task button when both exist.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GymManager
{
    private Dictionary<int, int> statModifier = new Dictionary<int, int>();

    private Dictionary<int, int> gymCount = new Dictionary<int, int>();

    public GymManager()
    {
        // The dictionaries are freshly created at this point, so both checks pass when the
        // constructor runs.
        if (statModifier.Count <= 0)
        {
            statModifier.Add(20800001, 0);
            statModifier.Add(20800002, 0);
            statModifier.Add(20800003, 0);
            statModifier.Add(20800004, 0);
            statModifier.Add(20800005, 0);
            statModifier.Add(20800006, 0);
        }

        if (gymCount.Count <= 0)
        {
            gymCount.Add(20800001, 0);
            gymCount.Add(20800002, 0);
            gymCount.Add(20800003, 0);
            gymCount.Add(20800004, 0);
            gymCount.Add(20800005, 0);
            gymCount.Add(20800006, 0);
        }
    }

    public int Get_StatModifier(int gymKey)
    {
        // Unknown keys read as 0 rather than throwing.
        if (statModifier.ContainsKey(gymKey))
        {
            return statModifier[gymKey];
        }

        return 0;
    }

    public int Get_GymCount(int gymKey)
    {
        if (gymCount.ContainsKey(gymKey))
        {
            return gymCount[gymKey];
        }

        return 0;
    }

    public bool Process_AddGymCount(int gymKey)
    {
        if (gymCount.ContainsKey(gymKey))
        {
            gymCount[gymKey]++;
            // Example: calls one through four return false; the fifth sets the count to 0, adds 1
            // to the bonus and returns true.
            if (gymCount[gymKey] >= 5)
            {
                gymCount[gymKey] = 0;
                statModifier[gymKey] += 1;

                if (HomeScene.Instance != null && HomeScene.Instance.Get_CurrentTaskButton().myBt != null)
                {
                    HomeScene.Instance.Get_CurrentTaskButton().myBt.Progress_GymStatupLabel();
                }
                
                return true;
            }
        }


        // Also false for any key outside the six.
        return false;
    }
}
