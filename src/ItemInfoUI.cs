using UnityEngine;

/// <summary>
/// An item slot of the inventory: the item it holds and its enchant level.
/// </summary>
public class ItemInfoUI : MonoBehaviour
{
    [SerializeField] private UILabel enchantLabel;
    [SerializeField] private InventoryLeftPopup leftPopup;

    private ItemData itemData;

    public void Init_ItemData(ItemData item)
    {
        itemData = item;
        Refresh_ItemInfo();
    }

    /// <summary>
    /// A tap hands the item to the open popup, or opens the upgrade panel for it.
    /// </summary>
    public void Button_ItemSlot()
    {
        if (leftPopup.gameObject.activeSelf)
        {
            leftPopup.Progress_ItemHandler(this);
        }
        else
        {
            leftPopup.Init_UpgradePanel(this);
        }
    }

    public ItemData Get_ItemData()
    {
        return itemData;
    }

    public TYPE_KEY Get_MyItemType()
    {
        return (TYPE_KEY)itemData.itemType;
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
