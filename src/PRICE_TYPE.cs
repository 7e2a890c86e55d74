/// <summary>
/// Currency an item's price is paid in: cash or gold.
/// </summary>
public enum PRICE_TYPE
{
    CASH,
    GOLD,
}
