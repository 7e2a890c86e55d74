using System;

/// <summary>
/// Reads a rider's skill input during a race.
/// </summary>
[Serializable]
public class SkillManager
{
    public void UpdateSkillInput()
    {
    }

    public void UpdateSkillInputMultyPlay(PlayerNum playerNum)
    {
    }
}
