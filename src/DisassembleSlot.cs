using UnityEngine;

/// <summary>
/// A queued item of the disassemble panel.
/// </summary>
public class DisassembleSlot : MonoBehaviour
{
    public void Init_ItemData(ItemInfoUI item)
    {
    }
}
