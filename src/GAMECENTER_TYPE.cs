/// <summary>
/// NONE is 0, then GAMECENTER_TRICK 1 and GAMECENTER_SLARUM 2 by implicit numbering.
/// </summary>
public enum GAMECENTER_TYPE
{
    NONE = 0,
    GAMECENTER_TRICK,
    GAMECENTER_SLARUM,
}
