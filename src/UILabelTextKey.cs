/// <summary>
/// The game's text hook on the label: a text key shows that text in the player's language.
/// </summary>
public partial class UILabel
{
    private int textKey;

    public int TextKey
    {
        get { return textKey; }
        set
        {
            textKey = value;
            UserData userData = ItemDB.Get_UserData();
            text = TableManager.GetInstance().Get_Text(value, userData == null ? ELANGUAGE.NONE : userData.Get_Language());
        }
    }
}
