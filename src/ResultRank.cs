/// <summary>
/// Finishing places; the value is the place number.
/// </summary>
public enum ResultRank
{
    NONE = 0,
    Rank_1ST = 1,
    Rank_2ND = 2,
    Rank_3RD = 3,
    Rank_4TH = 4,
}
