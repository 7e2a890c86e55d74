/*
 * Serializable log records for cash, experience, gold and health-point changes, each holding a
 * UID, an amount and playTime; all but ExpLogData also carry a UseLogType.
 */
using System;

[Serializable]
public struct CashLogData
{
    public int cashLogUID;
    public int cashAmount;
    public UseLogType cashLog;
    public int playTime;
}

[Serializable]
public struct ExpLogData
{
    public int expLogUID;
    public int expAmount;
    public int playTime;
}

[Serializable]
public struct GoldLogData
{
    public int goldLogUID;
    public int goldAmount;
    public UseLogType goldLog;
    public int playTime;
}

[Serializable]
public struct HealthPointLogData
{
    public int healthPointLogUID;
    public int healthPointAmount;
    public UseLogType healthPointLogType;
    public int playTime;
}
