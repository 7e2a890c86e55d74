/// <summary>
/// The task button the home scene has selected.
/// </summary>
[System.Serializable]
public class HomeTaskButtonInfo
{
    public HomeTaskButton myBt;
}
