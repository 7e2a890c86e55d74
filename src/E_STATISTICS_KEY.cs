/// <summary>
/// Statistic keys grouped by topic: tasks, skills, grand prix, races, item obtain and enchant,
/// consumables, enchant material, gold, boxes, quests and ads. Values are explicit and declared out
/// of numeric order; for instance KEY_SKILL_USE_TOTAL is 500000054 yet sits above KEY_SKILL_SUCCES
/// at 500000004. Apart from NONE at 0, each number from 500000001 to 500000070 appears exactly
/// once, so a new key can take 500000071 without giving two names the same value. Reordering
/// members changes nothing, but changing a value changes the number that name stands for.
/// </summary>
public enum E_STATISTICS_KEY
{
    NONE                        = 0,

    KEY_TASK_OFFICE             = 500000001,
    KEY_TASK_GYM                = 500000002,
    KEY_TASK_HOME               = 500000003,

    KEY_SKILL_USE_TOTAL         = 500000054,
    KEY_SKILL_SUCCES            = 500000004,
    KEY_SKILL_FAIL              = 500000005,
    KEY_SKILL_LEAN              = 500000045,
    KEY_SKILL_ENCHANT           = 500000070,
    KEY_SKILL_ENCHANT_MAX       = 500000046,

    KEY_WGP_TOTAL               = 500000006,
    KEY_WGP_WIN                 = 500000007,
    KEY_WGP_LOSE                = 500000008,
    KEY_WGP_BOSS_CLEAR_COUNT    = 500000062,

    KEY_RACE_TOTAL              = 500000009,
    KEY_RACE_1st                = 500000010,
    KEY_RACE_2nd                = 500000011,
    KEY_RACE_3rd                = 500000012,
    KEY_RACE_4th                = 500000013,
    KEY_RACE_Retier             = 500000014,
    KEY_RACE_Drop               = 500000015,

    KEY_ITEM_EQUIP_OBTAIN       = 500000016,
    KEY_ITEM_D_WEAR_OBTAIN      = 500000017,
    KEY_ITEM_C_WEAR_OBTAIN      = 500000018,
    KEY_ITEM_B_WEAR_OBTAIN      = 500000019,
    KEY_ITEM_A_WEAR_OBTAIN      = 500000020,
    KEY_ITEM_S_WEAR_OBTAIN      = 500000021,
    KEY_ITEM_SS_WEAR_OBTAIN     = 500000022,
    KEY_ITEM_D_BIKE_OBTAIN      = 500000056,
    KEY_ITEM_C_BIKE_OBTAIN      = 500000057,
    KEY_ITEM_B_BIKE_OBTAIN      = 500000058,
    KEY_ITEM_A_BIKE_OBTAIN      = 500000059,
    KEY_ITEM_S_BIKE_OBTAIN      = 500000060,
    KEY_ITEM_SS_BIKE_OBTAIN     = 500000061,
    KEY_ITEM_D_OBTAIN           = 500000063,
    KEY_ITEM_C_OBTAIN           = 500000064,
    KEY_ITEM_B_OBTAIN           = 500000065,
    KEY_ITEM_A_OBTAIN           = 500000066,
    KEY_ITEM_S_OBTAIN           = 500000067,
    KEY_ITEM_SS_OBTAIN          = 500000068,
    KEY_ITEM_D_MAX_ENCHANT      = 500000048,
    KEY_ITEM_C_MAX_ENCHANT      = 500000049,
    KEY_ITEM_B_MAX_ENCHANT      = 500000050,
    KEY_ITEM_A_MAX_ENCHANT      = 500000051,
    KEY_ITEM_S_MAX_ENCHANT      = 500000052,
    KEY_ITEM_SS_MAX_ENCHANT     = 500000053,
    KEY_ITEM_ENCHANT_MAX        = 500000055,
    KEY_ITEM_SET_OBTAIN         = 500000047,

    KEY_CONSUM_OBTAIN           = 500000023,
    KEY_CONSUM_USE              = 500000024,
    KEY_ACTIVE_CONSUM_OBTAIN    = 500000025,
    KEY_ACTIVE_CONSUM_USE       = 500000026,
    KEY_PASSIVE_CONSUM_OBTAIN   = 500000027,
    KEY_PASSIVE_CONSUM_USE      = 500000028,

    KEY_ENCHANT_OBTAIN          = 500000029,
    KEY_ENCHANT_SPEND           = 500000030,

    KEY_GOLD_OBTAIN             = 500000031,

    KEY_BOX_BRONZE_OBTAIN       = 500000032,
    KEY_BOX_SILVER_OBTAIN       = 500000033,
    KEY_BOX_GOLD_OBTAIN         = 500000034,
    KEY_BOX_CRYSTAL_OBTAIN      = 500000035,
    KEY_BOX_DIAMOND_OBTAIN      = 500000036,
    KEY_BOX_TOTAL_OBTAIN        = 500000037,
    KEY_BOX_BRONZE_OPEN         = 500000038,
    KEY_BOX_SILVER_OPEN         = 500000039,
    KEY_BOX_GOLD_OPEN           = 500000040,
    KEY_BOX_CRYSTAL_OPEN        = 500000041,
    KEY_BOX_DIAMOND_OPEN        = 500000042,
    KEY_BOX_TOTAL_OPEN          = 500000043,

    KEY_DAYIL_QUEST_COMPLETE    = 500000044,
    KEY_SHOW_AD                 = 500000069,
}
