/// <summary>
/// Contract for objects that take a single float through Set_ValueChange.
/// </summary>
public interface IReciver
{
    void Set_ValueChange(float value);
}
