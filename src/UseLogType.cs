/// <summary>
/// What a logged resource change was for.
/// </summary>
public enum UseLogType
{
    NONE = 0,
}
