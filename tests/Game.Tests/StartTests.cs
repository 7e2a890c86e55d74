/*
 * Runs the game's entry point on a fresh engine and save folder, then checks that it returns 0,
 * which scenes it leaves loaded and that a non-empty save was written.
 */
using System.IO;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void Start_TitleReachesTapScreen_AndTheTapLoadsTheNextScene()
    {
        TestKit.Reset();

        Assert.Equal(0, Program.Main());

        Assert.Equal("Santorini", SceneManager.GetActiveScene().name);
        Assert.True(SceneManager.GetSceneByName("Tutorial").IsValid());
        Assert.True(new FileInfo(ItemDB.Get_SavePath()).Length > 0);
        TestKit.AssertNoErrors();
    }
}
