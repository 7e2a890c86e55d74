/// <summary>
/// Pairs an item index with a count; being a struct, it is copied on assignment.
/// </summary>
public struct EnchantAttributeInfo
{
    public int iItemIdx;
    public int iItemCount;
}
