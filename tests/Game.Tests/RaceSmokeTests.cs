using UnityEngine;
using Xunit;

public class RaceSmokeTests
{
    [Fact]
    public void Race_SetUp_Countdown_Goal()
    {
        TestKit.Reset();
        TestKit.NewSave();
        ItemDB.Set_TutorialVersion(11);
        RaceScene race = RaceScene.Build(RIDING_GAME_MODE.PVE_4PLAYER, 4);

        race.RunToGo();
        Engine.Run(30);
        Assert.True(race.Rider(PlayerNum.Player_Num1).transform.position.z > 1f);
        race.GoalIn(PlayerNum.Player_Num1);
        Engine.RunFor(4f);
        TestKit.AssertNoErrors();
    }
}
