/*
 * CartSystem totals the prices of its items; AbilityInfo looks an attribute up in the item table
 * and sets an icon sprite and a value label by its stat type.
 */
using UnityEngine;
using System.Collections.Generic;

#region Class CartSystem

public class CartSystem
{
    /// <summary>
    /// Must be assigned before Get_TotalPrice runs; the constructor leaves it null.
    /// </summary>
    public List<ItemData> addedItem;

    public CartSystem()
    {

    }

    public int Get_TotalPrice()
    {
        int tResult = 0;
        for (int i = 0; i < addedItem.Count; ++i)
        {
            // Each price is cast to int on its own before summing, so any fractional part is
            // dropped per item.
            tResult += (int)addedItem[i].Get_Price();
        }
        return tResult;
    }
}

#endregion

#region Struct AbilityInfo

public struct AbilityInfo
{
    public UISprite abilityIcon;
    public UILabel abilityVal;

    public void SetAttributeInfo(int attributeType, int attributeVal)
    {
        ItemData tItemData = TableManager.GetInstance().Get_DBItem(attributeType);
        // An attribute missing from the table leaves both icon and label untouched.
        if (tItemData == null) { return; }

        if (tItemData.Check_ItemType(ITEM_TYPE.STAT_TOPSPEED))//스피드
        {
            abilityIcon.spriteName = "speed icon";
        }
        else if (tItemData.Check_ItemType(ITEM_TYPE.STAT_ZERO_TO_HUNDRED))//제로투제로
        {
            abilityIcon.spriteName = "o to100 icon";
        }
        else if (tItemData.Check_ItemType(ITEM_TYPE.STAT_RUNSPEED))//내구도
        {
            abilityIcon.spriteName = "durability icon";
        }
        else if (tItemData.Check_ItemType(ITEM_TYPE.STAT_JUMP))//점프력
        {
            abilityIcon.spriteName = "jump icon";
        }
        else if (tItemData.Check_ItemType(ITEM_TYPE.STAT_MAXBOOSTER))//최대 부스터 개수
        {
            abilityIcon.spriteName = "handling icon";
        }
        else if (tItemData.Check_ItemType(ITEM_TYPE.STAT_BOOSTER_CHARGE))//부스터 충전량
        {
            abilityIcon.spriteName = "booster";
        }

        // Runs for any found item, so a type outside the six stat checks keeps the previous sprite
        // but still shows the new value.
        abilityVal.text = attributeVal.ToString();
    }
}


#endregion
