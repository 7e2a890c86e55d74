/// <summary>
/// Stat keys 20800001 to 20800006 are numerically equal to ITEM_TYPE STAT_TOPSPEED through
/// STAT_BOOSTER_CHARGE, so a cast between the two enums keeps the value.
/// </summary>
public enum CHAR_STAT
{
    SPEED = 20800001,
    ZEROTOHUNDRED = 20800002,
    RUNSPEED = 20800003,
    JUMP = 20800004,
    TOTALPOWER = 20800005,
    POWERCHARGE = 20800006,
}
