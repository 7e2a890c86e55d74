/// <summary>
/// Playable characters; each value is the character's body ID, which is also its name text key.
/// </summary>
public enum KEY_CHARACTER_LIST
{
    NONE = 0,
    KEY_CHARACTER_STEVE = 21010001,
    KEY_CHARACTER_DEVITO = 21010002,
    KEY_CHARACTER_MARIE = 21020001,
}
