using System;
using UnityEngine;

/// <summary>
/// Reads a rider's skill input during a race: its first key opens and closes the skill input
/// window, and while it is open each of its other keys (1 to 4) is added to the panel's input.
/// </summary>
[Serializable]
public class SkillManager
{
    // Each player's skill keys, by player number.
    static readonly KeyCode[][] skillKeys =
    {
        new KeyCode[] { KeyCode.Alpha1, KeyCode.Q, KeyCode.W, KeyCode.E, KeyCode.R },
        new KeyCode[] { KeyCode.Alpha2, KeyCode.A, KeyCode.S, KeyCode.D, KeyCode.F },
        new KeyCode[] { KeyCode.Alpha3, KeyCode.Z, KeyCode.X, KeyCode.C, KeyCode.V },
        new KeyCode[] { KeyCode.Alpha4, KeyCode.U, KeyCode.I, KeyCode.O, KeyCode.P },
    };

    [NonSerialized]
    bool bInputOpen;

    /// <summary>
    /// The single player's input, on the first panel.
    /// </summary>
    public void UpdateSkillInput()
    {
        int key = Get_SkillKeyDown(PlayerNum.Player_1P);
        if (key == 0)
        {
            bInputOpen = !bInputOpen;
            PlayUIManager.Instance.Set_SkillInputSkillScrollView(bInputOpen);
        }
        else if (key > 0 && bInputOpen)
        {
            PlayUIManager.Instance.Set_AddInputSkillUI(key);
        }
    }

    public void UpdateSkillInputMultyPlay(PlayerNum playerNum)
    {
        int key = Get_SkillKeyDown(playerNum);
        if (key == 0)
        {
            bInputOpen = !bInputOpen;
            PlayUIManager.Instance.Set_SkillInputSkillScrollView(playerNum, bInputOpen);
        }
        else if (key > 0 && bInputOpen)
        {
            PlayUIManager.Instance.Set_AddInputSkillUI(playerNum, key);
        }
    }

    /// <summary>
    /// The index of the player's key pressed this frame, or -1.
    /// </summary>
    int Get_SkillKeyDown(PlayerNum playerNum)
    {
        KeyCode[] keys = skillKeys[(int)playerNum - 1];
        for (int i = 0; i < keys.Length; i++)
        {
            if (Input.GetKeyDown(keys[i]))
            {
                return i;
            }
        }
        return -1;
    }
}
