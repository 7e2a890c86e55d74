/// <summary>
/// Race modes; TUTORIAL comes first, so a race set up by no loading screen is the tutorial.
/// </summary>
public enum RIDING_GAME_MODE
{
    TUTORIAL,
    FREE_MODE,
    PVE_4PLAYER,
    WORLD_GRAND_PRIX,
    MULTY_GAME,
    BRAKE_MODE_GAME,
    SLARUM_MODE_GAME,
}
