using UnityEngine;

/// <summary>
/// A queued item of the disassemble panel; an empty slot hides its item.
/// </summary>
public class DisassembleSlot : MonoBehaviour
{
    [SerializeField] private ItemInfoUI slotItem;

    public void Init_ItemData(ItemInfoUI item)
    {
        slotItem.gameObject.SetActive(item != null);
        slotItem.Init_ItemData(item == null ? null : item.Get_ItemData());
    }
}
