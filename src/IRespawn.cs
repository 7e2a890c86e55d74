/// <summary>
/// Contract exposing one parameterless step, Progress_Respawn, that returns nothing.
/// </summary>
public interface IRespawn
{
    void Progress_Respawn();
}
