/// <summary>
/// NONE and E are both 0, so a check against NONE also matches E; D through SS are 1 to 6.
/// </summary>
public enum ITEM_GRADE
{
    NONE    =   0,

    E       =   0,
    D,
    C,
    B,
    A,
    S,
    SS,

}
