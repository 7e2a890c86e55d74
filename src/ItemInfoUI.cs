using UnityEngine;

/// <summary>
/// An item slot of the inventory.
/// </summary>
public class ItemInfoUI : MonoBehaviour
{
    private ItemData itemData;

    public ItemData Get_ItemData()
    {
        return itemData;
    }

    public TYPE_KEY Get_MyItemType()
    {
        return (TYPE_KEY)(int)itemData.itemType;
    }

    public bool Check_CanDisassemble()
    {
        return false;
    }

    public void Refresh_ItemInfo()
    {
    }
}
