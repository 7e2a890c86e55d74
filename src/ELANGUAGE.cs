/// <summary>
/// Languages run ENText 1 to THText 17, so MAX_VALUE is 18; KOREAN is an alias equal to KRText, 2.
/// </summary>
public enum ELANGUAGE
{
    NONE = 0,
    ENText,
    KRText,
    CHSText,
    CHTText,
    JPNText,
    DANText,
    ITAText,
    NLDText,
    NORText,
    PTRText,
    RUSText,
    SVText,
    VIEText,
    DEText,
    ESText,
    FrenchText,
    THText,
    MAX_VALUE,
    KOREAN = KRText,
}
