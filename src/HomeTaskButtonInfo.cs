/// <summary>
/// The task button the home scene has selected.
/// </summary>
public class HomeTaskButtonInfo
{
    public HomeTaskButton myBt;
}
