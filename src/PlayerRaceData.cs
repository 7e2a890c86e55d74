/// <summary>
/// One player's part in a race: its rider, its skill input and the place it finished in.
/// </summary>
public class PlayerRaceData
{
    PlayerNum playerNum;
    RunnerControll runner;
    RiderControll rider;
    ResultRank resultRank = ResultRank.NONE;

    public SkillManager skillManager = new SkillManager();
    // The character's body ID, or the boss's name key, shown as the rider's name in the results.
    public int bodyID;

    public PlayerRaceData(PlayerNum num, RunnerControll runnerControll, RiderControll riderControll)
    {
        playerNum = num;
        runner = runnerControll;
        rider = riderControll;
    }

    public RiderControll GetRider
    {
        get { return rider; }
    }

    public RunnerControll GetRunner
    {
        get { return runner; }
    }

    public PlayerNum Get_PlayerNum()
    {
        return playerNum;
    }

    public ResultRank Get_ResultRank()
    {
        return resultRank;
    }

    /// <summary>
    /// Three stars for first place, one fewer for each place after it.
    /// </summary>
    public int Get_StarCountByResultRank()
    {
        switch (resultRank)
        {
            case ResultRank.Rank_1ST:
                return 3;
            case ResultRank.Rank_2ND:
                return 2;
            case ResultRank.Rank_3RD:
                return 1;
        }
        return 0;
    }

    /// <summary>
    /// A player's own rider: player 1, or every rider in multi-player; the others are AI riders.
    /// </summary>
    public bool Check_IsPlayer()
    {
        return playerNum == PlayerNum.Player_Num1 || DownHillRider.Instance.Check_GameMode(RIDING_GAME_MODE.MULTY_GAME);
    }

    /// <summary>
    /// The player's own rider wins in first place and loses otherwise; an AI rider only stops.
    /// </summary>
    public void Progress_GoalIn()
    {
        DownHillRider downHillRider = DownHillRider.Instance;
        resultRank = (ResultRank)downHillRider.Progress_AddGoalIn();
        bool player = Check_IsPlayer();

        PlayUIManager.Instance.UpdatePlayerRankUI(resultRank, playerNum);
        PlayUIManager.Instance.Progress_PlayerRaceGoalInUI(playerNum, bodyID, player, resultRank);
        downHillRider.Progress_CheckRaceEnd(player);

        if (!player)
        {
            runner.bGameEnd = true;
            return;
        }

        if (resultRank == ResultRank.Rank_1ST)
        {
            runner.Progress_Win();
        }
        else
        {
            runner.Progress_Defeat();
        }
        PlayUIManager.Instance.ViewResultUIPlayer(playerNum);
    }
}
