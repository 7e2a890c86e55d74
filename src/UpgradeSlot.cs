using UnityEngine;

/// <summary>
/// One side of the upgrade panel: the item, its stat and its stars.
/// </summary>
public class UpgradeSlot : MonoBehaviour
{
    public void Init_SlotData(ItemInfoUI item)
    {
    }

    public void Refresh_ItemStat(int stat)
    {
    }

    public void Refresh_Star(int enchantLevel)
    {
    }
}
