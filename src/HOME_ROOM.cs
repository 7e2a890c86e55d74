/// <summary>
/// NONE is 0, then OFFICE_ROOM 1 through STREET_ROOM 4; the HOME_ROOM member, named like its type,
/// is 3.
/// </summary>
public enum HOME_ROOM
{
    NONE = 0,
    OFFICE_ROOM,
    GYM_ROOM,
    HOME_ROOM,
    STREET_ROOM,
}
