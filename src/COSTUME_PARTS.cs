/// <summary>
/// Wear slots 2 to 7, with NONE at 0 and no member at 1; each matches its EQUIPMENT_CATEGORY wear
/// value mod 100, e.g. PARTS_HELMET 2 and Wear_Helmet 20700102.
/// </summary>
public enum COSTUME_PARTS
{
    NONE = 0,
    PARTS_HELMET = 2,
    PARTS_JERSEY = 3,
    PARTS_PANTS = 4,
    PARTS_SHOES = 5,
    PARTS_GLOVE = 6,
    PARTS_SAFEPAD = 7,
}
