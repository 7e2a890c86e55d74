using UnityEngine;

/// <summary>
/// One side of the upgrade panel: the item, its stat and its stars.
/// </summary>
public class UpgradeSlot : MonoBehaviour
{
    [SerializeField] private ItemInfoUI slotItem;
    [SerializeField] private UILabel statLabel;
    [SerializeField] private GameObject[] stars;
    // 0 for the side showing the item now, 1 for the side showing it after the next level.
    [SerializeField] private int enchantOffset;

    public void Init_SlotData(ItemInfoUI item)
    {
        ItemData itemdata = item == null ? null : item.Get_ItemData();
        slotItem.Init_ItemData(itemdata);
        statLabel.text = string.Empty;
        Refresh_Star(itemdata == null ? 0 : itemdata.curEnchantVal + enchantOffset);
    }

    public void Refresh_ItemStat(int stat)
    {
        statLabel.text = stat.ToString();
    }

    public void Refresh_Star(int enchantLevel)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < enchantLevel);
        }
    }
}
