/// <summary>
/// Player slots; Player_Num and Player_P name the same numbers.
/// </summary>
public enum PlayerNum
{
    Player_Num1 = 1,
    Player_Num2 = 2,
    Player_Num3 = 3,
    Player_Num4 = 4,

    Player_1P = 1,
    Player_2P = 2,
    Player_3P = 3,
    Player_4P = 4,
}
