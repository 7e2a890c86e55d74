/*
 * Serializable class with only an empty constructor; it holds no settings.
 */
using UnityEngine;



#region GAMEOPTION
[System.Serializable]
public class GameSettingData
{
    public GameSettingData()
    {

    }
}
#endregion
