/// <summary>
/// NONE is 0 and COUSTUME_COLOR_CHANGE takes the next value, 1.
/// </summary>
public enum CHARACTER_COUSTUME_LIST
{
    NONE = 0,
    COUSTUME_COLOR_CHANGE,
}
