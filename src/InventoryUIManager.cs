using UnityEngine;

/// <summary>
/// The inventory screen.
/// </summary>
public class InventoryUIManager : MonoBehaviour
{
    public enum InventoryTap
    {
        WEAR,
        BIKE,
    }

    public void Progress_WearMiddleToggleActive(int index)
    {
    }

    public void Progress_BikeMiddleToggleActive(int index)
    {
    }

    public void Refresh_Material()
    {
    }

    public void Refresh_StatGage()
    {
    }

    public void Refresh_InventoryUI()
    {
    }

    public void Progress_DisableObjFalse()
    {
    }
}
