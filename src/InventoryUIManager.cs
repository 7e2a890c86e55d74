using System;
using UnityEngine;

/// <summary>
/// The inventory screen: the item slots filled from the current character's items, the owned
/// enchant materials, the stat total of the equipped items and the middle toggles of each part.
/// </summary>
public class InventoryUIManager : MonoBehaviour
{
    public enum InventoryTap
    {
        WEAR,
        BIKE,
    }

    [SerializeField] private ItemInfoUI[] itemSlots;
    [SerializeField] private UIToggle[] wearMiddleToggles;
    [SerializeField] private UIToggle[] bikeMiddleToggles;
    // One label per ENCHANT_KEY, in the enum's order.
    [SerializeField] private UILabel[] materialLabels;
    [SerializeField] private UILabel statGageLabel;
    // Shown only while the left popup is open.
    [SerializeField] private GameObject[] disableObjs;
    [SerializeField] private InventoryLeftPopup leftPopup;

    private InventoryTap inventoryTap;

    private void Start()
    {
        Set_InventoryTap(inventoryTap);
    }

    public void Button_WearTap()
    {
        Set_InventoryTap(InventoryTap.WEAR);
    }

    public void Button_BikeTap()
    {
        Set_InventoryTap(InventoryTap.BIKE);
    }

    private void Set_InventoryTap(InventoryTap tap)
    {
        inventoryTap = tap;
        leftPopup.Set_InventoryTap(tap);
        Refresh_InventoryUI();
    }

    public void Progress_WearMiddleToggleActive(int index)
    {
        Set_Toggle(wearMiddleToggles, index);
    }

    public void Progress_BikeMiddleToggleActive(int index)
    {
        Set_Toggle(bikeMiddleToggles, index);
    }

    private void Set_Toggle(UIToggle[] toggles, int index)
    {
        for (int i = 0; i < toggles.Length; i++)
        {
            toggles[i].value = i == index;
        }
    }

    public void Refresh_Material()
    {
        Array keys = Enum.GetValues(typeof(ENCHANT_KEY));
        for (int i = 0; i < materialLabels.Length && i < keys.Length; i++)
        {
            materialLabels[i].text = ItemDB.Get_CharacterDB().Get_Resource((int)keys.GetValue(i)).ToString();
        }
    }

    public void Refresh_StatGage()
    {
        int stat = 0;
        foreach (ItemData item in ItemDB.Get_CharacterDB().items)
        {
            stat += item.bEquip ? item.Get_FinalStat() : 0;
        }
        statGageLabel.text = stat.ToString();
    }

    /// <summary>
    /// Only the current tab's items are listed; slots past them are hidden.
    /// </summary>
    public void Refresh_InventoryUI()
    {
        var items = ItemDB.Get_CharacterDB().items.FindAll(item => item.Check_TypeIsWear() == (inventoryTap == InventoryTap.WEAR));
        for (int i = 0; i < itemSlots.Length; i++)
        {
            itemSlots[i].Init_ItemData(i < items.Count ? items[i] : null);
            itemSlots[i].gameObject.SetActive(i < items.Count);
        }
        Refresh_Material();
        Refresh_StatGage();
    }

    public void Progress_DisableObjFalse()
    {
        foreach (GameObject obj in disableObjs)
        {
            obj.SetActive(false);
        }
    }

    public void Progress_DisableObjTrue()
    {
        foreach (GameObject obj in disableObjs)
        {
            obj.SetActive(true);
        }
    }
}
