/// <summary>
/// Contract for objects that are handed a MenuStack through Process and return nothing.
/// </summary>
public interface IScreen
{
    void Process(MenuStack stack);
}
