/// <summary>
/// The stack of open menus a screen works on; no screen uses it yet.
/// </summary>
public class MenuStack
{
}
