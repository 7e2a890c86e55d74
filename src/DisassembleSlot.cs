using UnityEngine;

/// <summary>
/// A queued item of the disassemble panel; an empty slot hides its item.
/// </summary>
public class DisassembleSlot : MonoBehaviour
{
    [SerializeField] private ItemInfoUI slotItem;
    [SerializeField] private InventoryLeftPopup leftPopup;

    private ItemInfoUI itemInfo;

    public void Init_ItemData(ItemInfoUI item)
    {
        itemInfo = item;
        slotItem.gameObject.SetActive(item != null);
        slotItem.Init_ItemData(item == null ? null : item.Get_ItemData());
    }

    public void Button_RemoveItem()
    {
        leftPopup.Remove_DisassemleItem(itemInfo);
    }
}
