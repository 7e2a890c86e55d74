/*
 * Holds an item's table values together with its owned state: uID, enchant level and equipped
 * flag. It is marked [Serializable], so it can go through the binary save.
 */
using System;

/// <summary>
/// One owned item, or an item table row. Enchanting fills enchantCount up to the table's need, then
/// raises curEnchantVal.
/// </summary>
[Serializable]
public class ItemData
{
    public int uID;
    public int itemKey;
    public ITEM_TYPE itemType;
    public ITEM_GRADE itemGrade;
    public float price;
    public int stat;
    public int curEnchantVal;
    public int maxEnchantVal;
    public int enchantCount;
    public bool bEquip;
    public string setupPath;
    public string materialPath;

    public ItemData Clone()
    {
        // Every field is a value type or a string, so this memberwise copy shares nothing mutable
        // with the source.
        return (ItemData)MemberwiseClone();
    }

    public float Get_Price()
    {
        return price;
    }

    public bool Check_ItemType(ITEM_TYPE type)
    {
        return itemType == type;
    }

    public bool Check_TypeIsWear()
    {
        // Relies on all wear types lying in ITEM_TYPE's number range from EQUIP_WEAR_SET to
        // EQUIP_WEAR_PADS.
        return itemType >= ITEM_TYPE.EQUIP_WEAR_SET && itemType <= ITEM_TYPE.EQUIP_WEAR_PADS;
    }

    /// <summary>
    /// The base stat plus what each enchant level reached has added.
    /// </summary>
    public int Get_FinalStat()
    {
        int finalStat = stat;
        // For example, stat 10 with curEnchantVal 2 gives 10 plus the table's additions for levels
        // 1 and 2. A value of 0 or less returns the base stat.
        for (int level = 1; level <= curEnchantVal; level++)
        {
            finalStat += TableManager.GetInstance().Get_UpgradeAddStat(itemGrade, itemType, level);
        }
        return finalStat;
    }

    public E_STATISTICS_KEY Get_MaxEnchantStatisticsType()
    {
        switch (itemGrade)
        {
            case ITEM_GRADE.D:
                return E_STATISTICS_KEY.KEY_ITEM_D_MAX_ENCHANT;
            case ITEM_GRADE.C:
                return E_STATISTICS_KEY.KEY_ITEM_C_MAX_ENCHANT;
            case ITEM_GRADE.B:
                return E_STATISTICS_KEY.KEY_ITEM_B_MAX_ENCHANT;
            case ITEM_GRADE.A:
                return E_STATISTICS_KEY.KEY_ITEM_A_MAX_ENCHANT;
            case ITEM_GRADE.S:
                return E_STATISTICS_KEY.KEY_ITEM_S_MAX_ENCHANT;
            case ITEM_GRADE.SS:
                return E_STATISTICS_KEY.KEY_ITEM_SS_MAX_ENCHANT;
        }
        // Any grade not listed above has no max-enchant statistic.
        return E_STATISTICS_KEY.NONE;
    }
}
