/// <summary>
/// Values are implicit: WEAR 0, BIKE 1, MATERIAL 2 and Category_None 3, so the none case is last
/// rather than zero.
/// </summary>
public enum CATEGORY_TYPE
{
    CATEGORY_TYPE_WEAR,
    CATEGORY_TYPE_BIKE,
    CATEGORY_TYPE_MATERIAL,
    Category_None,
}
