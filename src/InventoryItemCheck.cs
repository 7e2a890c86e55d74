/*
 * Handles a trigger entry from an inventory item slot. It reads the slot's item and, if there is
 * one, tells the inventory UI manager which middle toggle to activate. Wear items go to the wear
 * toggle row and all other items to the bike row, using the index from Get_TypeIndex.
 */
using UnityEngine;

public class InventoryItemCheck : MonoBehaviour
{
    [SerializeField]
    private InventoryUIManager inventoryUIManager;

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "UIItemSlot")
        {
            ItemData itemdata = other.transform.GetComponent<ItemInfoUI>().Get_ItemData();

            // A slot with no item has no type to map, so it is ignored.
            if (itemdata == null)
            {
                return;
            }

            if (itemdata.Check_TypeIsWear())
            {
                inventoryUIManager.Progress_WearMiddleToggleActive(Get_TypeIndex(itemdata));
            }
            else
            {
                inventoryUIManager.Progress_BikeMiddleToggleActive(Get_TypeIndex(itemdata));
            }
        }
    }

    /// <summary>
    /// Pairs each wear part with a bike part at the same index, 0 to 6, so both toggle rows share
    /// one layout; for example, gloves and saddle both give 3.
    /// </summary>
    private int Get_TypeIndex(ItemData data)
    {
        switch (data.itemType)
        {
            case ITEM_TYPE.EQUIP_WEAR_HELMET:
            case ITEM_TYPE.EQUIP_BIKE_FRAME:
                return 0;
            case ITEM_TYPE.EQUIP_WEAR_JERSEY:
            case ITEM_TYPE.EQUIP_BIKE_SUSPENSION:
                return 1;
            case ITEM_TYPE.EQUIP_WEAR_PANTS:
            case ITEM_TYPE.EQUIP_BIKE_GEAR:
                return 2;
            case ITEM_TYPE.EQUIP_WEAR_GLOVES:
            case ITEM_TYPE.EQUIP_BIKE_SADDLE:
                return 3;
            case ITEM_TYPE.EQUIP_WEAR_SHOES:
            case ITEM_TYPE.EQUIP_BIKE_REARTIRE:
                return 4;
            case ITEM_TYPE.EQUIP_WEAR_PADS:
            case ITEM_TYPE.EQUIP_BIKE_FRONTTIRE:
                return 5;
            case ITEM_TYPE.EQUIP_WEAR_SET:
            case ITEM_TYPE.EQUIP_BIKE_SET:
                return 6;
        }

        // Any type not listed falls back to 0, the same index as helmet and frame.
        return 0;
    }
}
