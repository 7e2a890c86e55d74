/*
 * Builds an in-memory race scene for the tests, wired the way the race code expects to find it.
 * Build first writes the mode and rider count into GameStruct.Instance. It then creates the sound,
 * two BGM sources, a goal trigger, one start point and camera base per rider, the rider manager
 * with its prefab, and the UI manager with its panel prefab, traffic light and pause menu. The
 * prefab builders attach every part while the object is inactive, then register it under a
 * resource path and activate it. Panel, Rider, RunToGo and GoalIn give tests short paths into the
 * built objects.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The race scene's objects as the engine would load them: the course with its goal, the sound,
/// the two BGM sources, the race manager with its rider prefab and start positions, the cameras,
/// and the UI manager with its panel prefab, traffic light and pause menu.
/// </summary>
public class RaceScene
{
    /// <summary>
    /// Handles the tests read back after Build; the BGM sources and camera manager are not kept and
    /// are reached through lookups instead.
    /// </summary>
    public DownHillRider downHillRider;
    public PlayUIManager playUI;
    public CourseMapInfo course;
    public SoundMgr sound;
    public GameObject trafficLight;
    public GameObject popupMenu;

    public static RaceScene Build(RIDING_GAME_MODE mode, int riders)
    {
        // Mode and rider count go into the shared GameStruct before any object is made, so a scene
        // rebuilt from GameStruct.Instance comes back with the same settings.
        GameStruct.Instance.mode = mode;
        GameStruct.Instance.wantedPlayerCount = riders;

        RaceScene scene = new RaceScene();
        scene.sound = TestKit.Sound();
        // Both BGM sources are made here, and the tests later check by name how many of them
        // survive.
        TestKit.Widget<AudioSource>("AudioBGM");
        TestKit.Widget<AudioSource>("AudioBGM2");

        scene.course = TestKit.Make<CourseMapInfo>("Goal");
        // The goal is a trigger collider on the course object; GoalIn feeds it OnTriggerEnter
        // directly rather than driving a rider into it.
        BoxCollider goal = scene.course.gameObject.AddComponent<BoxCollider>();
        goal.isTrigger = true;
        // Starts sit at z 0, so a goal at z 500 lies ahead along the riding direction.
        scene.course.transform.position = new Vector3(0, 0, 500);

        Transform[] starts = new Transform[riders];
        List<CamBasePos> cams = new List<CamBasePos>();
        // One start point and one camera base per rider, spaced 3 units apart in x: with 4 riders
        // the starts sit at x 0, 3, 6 and 9, and the bases are named CamBase0 to CamBase3.
        for (int i = 0; i < riders; i++)
        {
            starts[i] = TestKit.Obj("Start" + i).transform;
            starts[i].position = new Vector3(i * 3, 0, 0);
            cams.Add(TestKit.Widget<CamBasePos>("CamBase" + i));
        }
        TestKit.Make<CameraMgr>("CameraMgr", "camBasePosList", cams);

        scene.downHillRider = TestKit.Make<DownHillRider>("DownHillRider",
            "riderPrefab", Make_RiderPrefab(), "startPositions", starts);

        // Created inactive; the countdown test expects the light to stay hidden until the count
        // begins.
        scene.trafficLight = TestKit.Obj("TrafficLight", false);
        TestKit.Set(scene.trafficLight.AddComponent<TraffocCountMgr>(), "countLabel", TestKit.Widget<UILabel>("Count"));
        scene.popupMenu = TestKit.Obj("PopupMenu", false);
        scene.playUI = TestKit.Make<PlayUIManager>("PlayUIManager",
            "playerUIPrefab", Make_PlayerUIPrefab(),
            "fadeTexture", TestKit.Widget<TweenAlpha>("Fade", false),
            "trafficLightPanel", scene.trafficLight,
            "popupMenu", scene.popupMenu);
        return scene;
    }

    /// <summary>
    /// Panels are looked up by a zero-based index (0 for the first rider), while Rider takes a
    /// PlayerNum value.
    /// </summary>
    public PlayerUI Panel(int index)
    {
        return playUI.Get_PlayerUI(index);
    }

    public RunnerControll Rider(PlayerNum playerNum)
    {
        return downHillRider.GetPlayerData(playerNum).GetRunner;
    }

    /// <summary>
    /// Runs frames until the countdown has let the race go.
    /// </summary>
    public void RunToGo()
    {
        // Steps frames until the manager reports the riding state, then one more so a full riding
        // frame has run before the test goes on.
        TestKit.RunUntil(() => downHillRider.Check_RacingState(RacingState.Raicng_Riding));
        Engine.Step();
    }

    public void GoalIn(PlayerNum playerNum)
    {
        // Uses the rider's own BoxCollider as the entering collider, so a finish registers
        // wherever the rider actually is.
        course.SendMessage("OnTriggerEnter", Rider(playerNum).GetComponent<BoxCollider>());
    }

    /// <summary>
    /// A rider prefab: runner, rigidbody, animator, collider, ground wheel, respawn point and camera.
    /// </summary>
    static GameObject Make_RiderPrefab()
    {
        // The prefab stays inactive while its components and children are attached; Register
        // activates it only at the end.
        GameObject rider = TestKit.Obj("RiderPrefab", false);
        rider.AddComponent<Rigidbody>();
        rider.AddComponent<Animator>();
        rider.AddComponent<BoxCollider>();
        rider.AddComponent<RiderControll>();
        RunnerControll runner = rider.AddComponent<RunnerControll>();
        runner.flexibleCam = rider.AddComponent<FlexibleCam>();
        runner.runnerSound = rider.AddComponent<AudioSource>();
        // The wheel and respawn point are children of the rider, so every rider instance gets its
        // own copy.
        GameObject wheel = TestKit.Obj("GroundWheel");
        wheel.transform.parent = rider.transform;
        runner.forGroundCollider = wheel.AddComponent<WheelCollider>();
        GameObject respawn = TestKit.Obj("RespawnPoint");
        respawn.transform.parent = rider.transform;
        runner.respawnObj = respawn;
        return Register("Prefabs/Rider", rider);
    }

    /// <summary>
    /// A rider panel prefab with its labels, rank, result table and popups.
    /// </summary>
    static GameObject Make_PlayerUIPrefab()
    {
        GameObject panel = TestKit.Obj("PlayerUI", false);
        PlayerUI ui = panel.AddComponent<PlayerUI>();
        RacingRankUI rank = Child<RacingRankUI>(panel, "Rank");
        TestKit.Set(rank, "rankLabel", Child<UILabel>(rank.gameObject, "RankLabel"));
        ResultUI result = Child<ResultUI>(panel, "Result");
        // The result view starts hidden; the goal tests check that it is shown once the race ends.
        result.gameObject.SetActive(false);
        ResultPanel resultPanel = Child<ResultPanel>(result.gameObject, "ResultPanel");
        // Each column gets four labels named after the column plus an index, e.g. rankLabels0 to
        // rankLabels3, one row per possible rider.
        foreach (string rows in new[] { "rankLabels", "nameLabels", "timeLabels" })
        {
            UILabel[] labels = new UILabel[4];
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i] = Child<UILabel>(resultPanel.gameObject, rows + i);
            }
            TestKit.Set(resultPanel, rows, labels);
        }
        TestKit.Set(result, "resultPanel", resultPanel);
        TestKit.Set(ui, "speedLabel", Child<UILabel>(panel, "Speed"));
        TestKit.Set(ui, "timerLabel", Child<UILabel>(panel, "Timer"));
        TestKit.Set(ui, "racingRankUI", rank);
        TestKit.Set(ui, "resultUI", result);
        // Each name is used both as the child's object name and as the panel field it is stored
        // in; all six start inactive.
        foreach (string name in new[] { "raceRankObj", "slalomObj", "highSpeedEffect", "passiveItemNotice", "skillInputObj", "popupResult" })
        {
            GameObject part = TestKit.Obj(name, false);
            part.transform.parent = panel.transform;
            TestKit.Set(ui, name, part);
        }
        return Register("Prefabs/PlayerUI", panel);
    }

    /// <summary>
    /// Creates a named child under the parent and returns the new component of type T on it.
    /// </summary>
    static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject child = TestKit.Obj(name);
        child.transform.parent = parent.transform;
        return child.AddComponent<T>();
    }

    /// <summary>
    /// Registers the object under the given resource path, then activates it, so it comes back
    /// active wherever that path is loaded.
    /// </summary>
    static GameObject Register(string path, GameObject prefab)
    {
        Resources.Register(path, prefab);
        prefab.SetActive(true);
        return prefab;
    }
}
