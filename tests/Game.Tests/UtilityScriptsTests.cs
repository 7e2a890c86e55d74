/*
 * Tests for the utility scripts, each starting from TestKit.Reset so the engine, save folder and
 * singletons are fresh. Components are built through TestKit so their fields are set before Awake,
 * frames are stepped by hand, and results are read from what the test engine records: GUI labels,
 * clips played on an AudioSource, and the scores, achievements and UI counts on the Play Games
 * platform. Most tests end with AssertNoErrors, so an exception thrown inside a frame fails the
 * test even when every other check passes.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using EncryptDecrypt;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class UtilityScriptsTests
{
    [Fact]
    public void Aes_FileOfOddLength_RoundTripsThroughBothDecrypts_AndTheStreamOverloadEncryptsAllItsInput()
    {
        TestKit.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string P(string name) => Path.Combine(dir, name);
        // The 37 bytes are not a multiple of the 16-byte AES block, so a round trip only matches
        // if the padding on the last block is added and then removed.
        byte[] data = Encoding.UTF8.GetBytes("37 bytes, not a multiple of sixteen!!");
        byte[] password = Encoding.UTF8.GetBytes("Password");
        File.WriteAllBytes(P("src"), data);

        FileEncryptDecryptManager.AES_Encrypt(P("src"), P("enc"), password);
        FileEncryptDecryptManager.AES_Decrypt(P("enc"), P("dec3"), password);
        // The extra true argument selects the second decrypt path; both outputs must equal the
        // source bytes.
        FileEncryptDecryptManager.AES_Decrypt(P("enc"), P("dec4"), password, true);
        Assert.Equal(data, File.ReadAllBytes(P("dec3")));
        Assert.Equal(data, File.ReadAllBytes(P("dec4")));

        // The stream overload writes the cipher text over the input it has read.
        FileEncryptDecryptManager.AES_Encrypt(new FileStream(P("src"), FileMode.Open, FileAccess.ReadWrite), password);
        // Decrypting the overwritten source proves that every input byte was encrypted, not just a
        // leading part of it.
        FileEncryptDecryptManager.AES_Decrypt(P("src"), P("decs"), password, true);
        Assert.Equal(data, File.ReadAllBytes(P("decs")));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void FrameCount_SmoothsFrameTime_LogsAndDrawsCpuAndRam_AcrossScenes()
    {
        TestKit.Reset();
        var log = new StringWriter();
        TextWriter stdout = Console.Out;
        // Console output is captured so the cpu/ram line written during the first frame can be
        // matched; the finally block puts stdout back even if construction throws.
        Console.SetOut(log);
        FrameCount counter;
        try
        {
            counter = TestKit.Make<FrameCount>("FPS");
            Engine.Step(0.02f);
        }
        finally
        {
            Console.SetOut(stdout);
        }

        Assert.Matches(@"> cpu: [\d.]+%; >ram: [\d.]+MB", log.ToString());
        // 10% of the way from 0 to 0.02 s.
        Assert.Equal("2.0 ms (500 fps)", GUI.labels[0]);
        // The CPU and RAM labels start with one and two line breaks, so they draw beneath the
        // frame-time label.
        Assert.Matches(@"^\r\n[\d.]+%$", GUI.labels[1]);
        Assert.Matches(@"^\r\n\r\n[\d.]+MB$", GUI.labels[2]);

        // The counter must outlive the scene load. Smoothing continues from 2 ms: 0.002 + 0.1 ×
        // (0.03 − 0.002) = 0.0048 s, which is 4.8 ms, and 1 / 0.0048 ≈ 208 fps.
        SceneManager.LoadScene("Next");
        Engine.Step(0.03f);
        Assert.True(counter);
        Assert.Equal("4.8 ms (208 fps)", GUI.labels[0]);
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void ProjectProfile_WritesFpsAndMemoryOncePerRealSecond_ThroughAHiddenGuiText_DestroyedWhenDisabled()
    {
        TestKit.Reset();
        // With timeScale at zero, the profile only produces readings if it counts real time rather
        // than scaled time.
        Time.timeScale = 0f;
        ProjectProfile profile = TestKit.Make<ProjectProfile>("Profile");

        Engine.RunFor(1f);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        // After exactly one second of frames the text object does not exist yet; it appears within
        // the next two frames.
        Assert.True(TestKit.Get<GUIText>(profile, "gui") == null);

        Engine.Run(2);
        GUIText gui = TestKit.Get<GUIText>(profile, "gui");
        Assert.Equal(HideFlags.HideAndDontSave, gui.gameObject.hideFlags);
        Assert.Matches(@"(?s)^Current FPS: 6\d\.\d+     AvgFPS: 6\d\.\d+\n.*TotalAllocatedMemory : \d+mb", gui.text);
        Assert.Equal(gui.text, GUI.lastLabel);

        SceneManager.LoadScene("Next");
        // The run switches to 30 fps frames. The current reading falls near 30, and the 45–46
        // range is what averaging one ~60 reading with one ~30 reading gives.
        Engine.RunFor(1.05f, 1f / 30f);
        Assert.True(profile && gui);
        Match m = Regex.Match(gui.text, @"Current FPS: ([\d.]+)     AvgFPS: ([\d.]+)");
        Assert.InRange(float.Parse(m.Groups[1].Value), 29f, 31f);
        Assert.InRange(float.Parse(m.Groups[2].Value), 45f, 46f);

        // Disabling the profile's object destroys its hidden text object, which Unity's null
        // comparison then reports.
        profile.gameObject.SetActive(false);
        Assert.True(gui == null);
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void Test_AAndDSetTheTilt_LateUpdateEasesItBackInsideItsLimits()
    {
        TestKit.Reset();
        Test tilt = TestKit.Make<Test>("Tilt");

        Input.PressKey(KeyCode.A);
        Engine.Step();
        Input.ReleaseKey(KeyCode.A);
        // 89 eased a sixth of the way to 0 (75), then pulled a thirtieth of the way to the 35 limit.
        Assert.InRange(tilt.transform.localEulerAngles.x, 73.3f, 74f);

        Input.PressKey(KeyCode.D);
        Engine.Step();
        Input.ReleaseKey(KeyCode.D);
        // 110 reads back as (70, 180, 180): tipped past upright, and still there after a frame.
        Assert.True(tilt.transform.up.y < 0f);

        // Euler angles read back in 0–360, so x ≥ 330 means a tilt of no more than 30 degrees the
        // other way.
        Engine.Run(60);
        float x = tilt.transform.localEulerAngles.x;
        Assert.True(x <= 35f || x >= 330f, "tilt " + x);
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void SoundMgr_PlaysWithAndWithoutVolume_Stops_AndInstanceIsTheLastAwake()
    {
        TestKit.Reset();
        SoundMgr Make()
        {
            GameObject obj = TestKit.Obj("Sound", false);
            obj.AddComponent<AudioSource>();
            SoundMgr mgr = obj.AddComponent<SoundMgr>();
            obj.SetActive(true);
            return mgr;
        }
        SoundMgr first = Make(), last = Make();
        // Each Awake assigns Instance, so the manager created last is the one it holds.
        Assert.Same(last, SoundMgr.Instance);

        AudioClip buy = new AudioClip("buy"), touch = new AudioClip("touch");
        AudioSource source = last.GetComponent<AudioSource>();
        // The volume argument does not change the source's own volume, which stays at 1 after both
        // shots.
        SoundMgr.Instance.PlayOneShot(buy, 0.3f);
        Assert.Equal(1f, source.volume);
        SoundMgr.Instance.PlayOneShot(touch);
        Assert.Equal(1f, source.volume);
        Assert.Equal(new[] { buy, touch }, source.playedClips);
        // Only the source on Instance plays; the first manager's source stays silent.
        Assert.Empty(first.GetComponent<AudioSource>().playedClips);

        SoundMgr.Instance.Stop();
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void SocialReportInfo_ReportsAndShowsScreens_OnlyWhileSignedIn()
    {
        TestKit.Reset();
        PlayGamesPlatform gpgs = PlayGamesPlatform.Instance;
        void Report(long time)
        {
            SocialReportInfo.Progress_ClearAchievement(60002166);
            SocialReportInfo.Progress_WorldClearReport(time, 29000027);
            SocialReportInfo.Progress_ShowAchievementsUI();
            SocialReportInfo.Progress_ShowLeaderboardUI();
        }

        // Before Activate and sign-in, no achievement or score is recorded and neither UI counter
        // moves.
        Report(90);
        Assert.Empty(gpgs.achievements);
        Assert.Empty(gpgs.scores);
        Assert.Equal(0, gpgs.achievementsUIShown + gpgs.leaderboardUIShown);

        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(success => { });
        Report(95);
        // The second argument selects the leaderboard: 29000027 sent 95 to ID_02, and 1 sends 200
        // to ID_01.
        SocialReportInfo.Progress_WorldClearReport(200, 1);
        Assert.Equal(100.0, gpgs.achievements["ACHIEVEMENT_ID_02"]);
        Assert.Equal(95L, gpgs.scores["LEADERBOARD_ID_02"]);
        Assert.Equal(200L, gpgs.scores["LEADERBOARD_ID_01"]);
        Assert.Equal((1, 1), (gpgs.achievementsUIShown, gpgs.leaderboardUIShown));

        // After sign-out the report of 50 leaves the 95 score in place, and the UI counts stay at
        // one.
        PlayGamesPlatform.Instance.SignOut();
        Report(50);
        Assert.Equal(95L, gpgs.scores["LEADERBOARD_ID_02"]);
        Assert.Equal((1, 1), (gpgs.achievementsUIShown, gpgs.leaderboardUIShown));
    }
}
