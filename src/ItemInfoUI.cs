using UnityEngine;

/// <summary>
/// An item slot of the inventory: the item it holds and its enchant level.
/// </summary>
public class ItemInfoUI : MonoBehaviour
{
    [SerializeField] private UILabel enchantLabel;

    private ItemData itemData;

    public void Init_ItemData(ItemData item)
    {
        itemData = item;
        Refresh_ItemInfo();
    }

    public ItemData Get_ItemData()
    {
        return itemData;
    }

    public TYPE_KEY Get_MyItemType()
    {
        return (TYPE_KEY)(int)itemData.itemType;
    }

    /// <summary>
    /// Equipped items and sets cannot be disassembled.
    /// </summary>
    public bool Check_CanDisassemble()
    {
        return itemData != null && !itemData.bEquip && !Get_MyItemType().Check_TypeIsWearSet() && !Get_MyItemType().Check_TypeIsBikeSet();
    }

    public void Refresh_ItemInfo()
    {
        enchantLabel.text = itemData == null ? string.Empty : "+" + itemData.curEnchantVal;
    }
}
