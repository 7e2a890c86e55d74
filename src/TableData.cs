using System;

/// <summary>
/// Rows of the smaller data tables.
/// </summary>
public class LevelUpInfoData
{
    public int iLevel;
    // Total experience needed to reach this level, and the experience from the level before.
    public int iTotalExp;
    public int iLevelUpExp;
}

public class WorldGrandPrixBossData
{
    public int iBossKey;
    public int iNameKey;
    public string strTropyBadge;
    public string strSetupPath;
    public string strMaterialPath;

    public string Get_TropyBadgeName()
    {
        return strTropyBadge;
    }
}

public class CharTaskData
{
    public int iTaskIdx;
    public int iTaskTpye;
    // Cooldown in minutes.
    public float fCoolTime;
}

public class StatisticsKey
{
    public int iKey;
    // 0 when the key has no upper key.
    public int iUpperKey;
}

/// <summary>
/// A character's race stats at its level.
/// </summary>
[Serializable]
public class InGameStatData
{
    public float bikeTopSpeed;
    public float ZTH;
    public float runTopSpeed;
    public float jumpPower;
    public float maxPower;
    public float powerCharge;
}

/// <summary>
/// Model and material paths of a multi-race outfit; a part left empty in the table is null.
/// </summary>
public class MultyRacingClothData
{
    public int iClothIdx;
    public string strHelmatPath;
    public string strHelmatMatPath;
    public string strJerseyPath;
    public string strJerseyMatPath;
    public string strPantsPath;
    public string strPantsMatPath;
    public string strGlovePath;
    public string strGloveMatPath;
    public string strShosePath;
    public string strShoseMatPath;
    public string strSafePadPath;
    public string strSafePadMatPath;
    public string strFramePath;
    public string strFrameMatPath;
    public string strSusPath;
    public string strSusMatPath;
    public string strCrankPath;
    public string strCrankMatPath;
    public string strFrontWPath;
    public string strFrontWMatPath;
    public string strRearWPath;
    public string strRearWMatPath;
    public string strSeatPath;
    public string strSeatMatPath;
}
