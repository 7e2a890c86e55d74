/// <summary>
/// Bike slots 2 to 7, with NONE at 0 and no member at 1; each matches its EQUIPMENT_CATEGORY bike
/// value mod 100, e.g. PARTS_GEAR 4 and Bike_Gear 20700204.
/// </summary>
public enum BIKESET_PARTS
{
    NONE = 0,
    PARTS_FRAME = 2,
    PARTS_FORK = 3,
    PARTS_GEAR = 4,
    PARTS_FRONT_TIRE = 5,
    PARTS_REAR_TIRE = 6,
    PARTS_SADDLE = 7,
}
