/// <summary>
/// Keys of resources, item sets and random boxes; the resource and set values equal their ITEM_TYPE
/// entries.
/// </summary>
public enum TYPE_KEY
{
    NONE = 0,
    RESOURCE_GOLD = 10111111,
    RESOURCE_CASH = 10222222,

    EQUIP_WEAR_SET = 20700101,
    EQUIP_BIKE_SET = 20700201,

    RANDOMBOX_BRONZE = 23000001,
    RANDOMBOX_SILVER = 23000002,
    RANDOMBOX_GOLD = 23000003,
    RANDOMBOX_CRYSTAL = 23000004,
    RANDOMBOX_DIAMOND = 23000005,
}

public static class TYPE_KEY_Extension
{
    /// <summary>
    /// The statistic counting opens of this box type; other keys give NONE, which records nothing.
    /// </summary>
    public static E_STATISTICS_KEY Get_BoxOpen(this TYPE_KEY key)
    {
        switch (key)
        {
            case TYPE_KEY.RANDOMBOX_BRONZE:
                return E_STATISTICS_KEY.KEY_BOX_BRONZE_OPEN;
            case TYPE_KEY.RANDOMBOX_SILVER:
                return E_STATISTICS_KEY.KEY_BOX_SILVER_OPEN;
            case TYPE_KEY.RANDOMBOX_GOLD:
                return E_STATISTICS_KEY.KEY_BOX_GOLD_OPEN;
            case TYPE_KEY.RANDOMBOX_CRYSTAL:
                return E_STATISTICS_KEY.KEY_BOX_CRYSTAL_OPEN;
            case TYPE_KEY.RANDOMBOX_DIAMOND:
                return E_STATISTICS_KEY.KEY_BOX_DIAMOND_OPEN;
        }
        return E_STATISTICS_KEY.NONE;
    }

    public static bool Check_TypeIsBikeSet(this TYPE_KEY key)
    {
        return key == TYPE_KEY.EQUIP_BIKE_SET;
    }

    public static bool Check_TypeIsWearSet(this TYPE_KEY key)
    {
        return key == TYPE_KEY.EQUIP_WEAR_SET;
    }
}
