/// <summary>
/// Three focus levels in order: Category 0, ProductType 1 and Product 2.
/// </summary>
public enum FocusPos
{
    FocusPos_Category = 0,
    FocusPos_ProductType,
    FocusPos_Product,
}
