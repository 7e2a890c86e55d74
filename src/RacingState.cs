/// <summary>
/// Phases of a race: ready, riding, then ending.
/// </summary>
public enum RacingState
{
    Racing_Ready,
    Raicng_Riding,
    Racing_Ending,
}
