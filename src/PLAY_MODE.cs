/// <summary>
/// Race play modes: solo, or against a ghost.
/// </summary>
public enum PLAY_MODE
{
    PLAY_SOLO_MODE,
    PLAY_GHOST_MODE,
}
