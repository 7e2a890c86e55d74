/// <summary>
/// A label whose text comes from the text table by key.
/// </summary>
public class LocalizeLabel : UILabel
{
}
