/// <summary>
/// Fall side; its name forms the animator state, e.g. Crash_LEFT.
/// </summary>
public enum RiderCrashSide
{
    LEFT,
    RIGHT,
}
