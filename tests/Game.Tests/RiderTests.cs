/*
 * Drives race riders through the game loop and checks their speed, boost gauge, stuck respawn,
 * boost, jump, keyboard input, crashes and worn parts. Each race test builds a scene with the Race
 * helper and calls RunToGo. It then takes one rider and advances time with Engine.Run in frames,
 * Engine.RunFor in seconds or Engine.Step for one frame before asserting. Obstacle builds tagged
 * colliders that go to OnTriggerEnter through SendMessage, so no physics contact is needed. Most
 * tests end with TestKit.AssertNoErrors, so any error logged during the run fails them.
 */
using System.Collections.Generic;
using System.Linq;
using Defines;
using UnityEngine;
using Xunit;

public class RiderTests
{
    /// <summary>
    /// A default state info, handed to the animator state callbacks in the jump test, which take
    /// one; no real state is built.
    /// </summary>
    static readonly AnimatorStateInfo state = new AnimatorStateInfo();

    /// <summary>
    /// Reset runs first so nothing from an earlier test leaks in. The save and tutorial version 11
    /// are set before Build, the same order the cloth test repeats by hand. The defaults give a
    /// four-rider PVE race.
    /// </summary>
    static RaceScene Race(RIDING_GAME_MODE mode = RIDING_GAME_MODE.PVE_4PLAYER, int riders = 4)
    {
        TestKit.Reset();
        TestKit.NewSave();
        ItemDB.Set_TutorialVersion(11);
        return RaceScene.Build(mode, riders);
    }

    /// <summary>
    /// Panel numbers are zero-based: panel 0 shows Player_Num1 and panel 1 shows Player_Num2 in the
    /// tests below.
    /// </summary>
    static string SpeedLabel(RaceScene race, int panel)
    {
        return TestKit.Get<UILabel>(race.Panel(panel), "speedLabel").text;
    }

    /// <summary>
    /// Returns the first direct child carrying T, or null when none does; grandchildren are not
    /// searched. The null result is how the tests prove an effect object was removed.
    /// </summary>
    static T Child<T>(Component parent) where T : Component
    {
        foreach (Transform child in parent.transform)
        {
            if (child.GetComponent<T>() != null)
            {
                return child.GetComponent<T>();
            }
        }
        return null;
    }

    /// <summary>
    /// Names of the direct children in hierarchy order, so the part lists below are checked for
    /// order as well as content.
    /// </summary>
    static List<string> Children(Component parent)
    {
        List<string> names = new List<string>();
        foreach (Transform child in parent.transform)
        {
            names.Add(child.name);
        }
        return names;
    }

    /// <summary>
    /// Swaps in stats with the given top speed while keeping maxPower 6.72 and powerCharge 1.86,
    /// the values the gauge tests rely on. A top speed of 0 holds the rider in place for the stuck
    /// test.
    /// </summary>
    static void SetTopSpeed(RunnerControll runner, float runTopSpeed)
    {
        runner.Init_LvPerInGameStat(new InGameStatData { runTopSpeed = runTopSpeed, maxPower = 6.72f, powerCharge = 1.86f });
    }

    [Fact]
    public void Running_MovesAtTopSpeed_ShowsSpeed_FillsGauge_Turns_WeighsRank()
    {
        RaceScene race = Race();
        race.RunToGo();
        RunnerControll runner = race.Rider(PlayerNum.Player_Num2);
        runner.runnerRigidbody.velocity = new Vector3(0, 2, 0);
        Engine.Run(2);

        // 16 forward from the level-1 stats, the vertical speed kept; the last frame's speed x 2.7 shows.
        Assert.Equal(16f, runner.runnerRigidbody.velocity.z, 3);
        Assert.Equal(2f, runner.runnerRigidbody.velocity.y, 3);
        // 16 × 2.7 = 43.2, which the label shows as 43.
        Assert.Equal("43", SpeedLabel(race, 1));

        float gauge = runner.boostGage;
        Engine.RunFor(1f);
        // The gauge gains twice powerCharge over one second here: 1.86 × 2 = 3.72, compared to two
        // decimals.
        Assert.Equal(gauge + 1.86f * 2, runner.boostGage, 2);

        // Full steer held for one second turns the rider to a yaw of 40 degrees, compared to whole
        // degrees.
        runner.RunnerTurn(1f);
        Engine.RunFor(1f);
        Assert.Equal(40f, runner.transform.eulerAngles.y, 0);

        GameObject marker = TestKit.Obj("RankMarker");
        // The marker sits 30 across, 5 up and 40 ahead. Height is left out of the weight, so at
        // placement the ground distance is 50 and the weight would be 3 + 50 × 0.01 = 3.5.
        marker.transform.position = runner.transform.position + new Vector3(30, 5, 40);
        runner.SetRankWeight(3, marker);
        Engine.Step();
        // The distance is measured again after the step because the rider keeps moving, and both
        // points are flattened to y = 0 to match.
        double dist = Vector3.Distance(new Vector3(marker.transform.position.x, 0, marker.transform.position.z),
            new Vector3(runner.transform.position.x, 0, runner.transform.position.z));
        Assert.Equal(3 + dist * 0.01, race.playUI.dicRaceRankWeight[PlayerNum.Player_Num2], 3);
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void Gauge_NeverPassesItsMaximum()
    {
        RaceScene race = Race();
        race.RunToGo();
        RunnerControll runner = race.Rider(PlayerNum.Player_Num1);
        // A large modiBooster fills the gauge fast enough to reach its cap within five seconds.
        runner.modiBooster = 50;
        Engine.RunFor(5f);
        // The cap is maxPower × 1.5 = 6.72 × 1.5 = 10.08.
        Assert.Equal(6.72f * 1.5f, runner.boostGage, 3);
    }

    [Fact]
    public void Stuck_RespawnsAtTheSavePointPassed_AfterASecond_TimerResetsOnMovement_ZeroPointGoesToItsOwnStart()
    {
        RaceScene race = Race();
        // Start position 1 is where Player_Num2 returns at the end of the test; moving it to (1,
        // 0, 2) makes that return visible.
        TestKit.Get<Transform[]>(race.downHillRider, "startPositions")[1].position = new Vector3(1, 0, 2);
        race.RunToGo();
        RunnerControll runner = race.Rider(PlayerNum.Player_Num2);
        GameObject point = Obstacle("RespawnSave", "RespawnObj").gameObject;
        point.AddComponent<GizmoObject>();
        point.transform.position = new Vector3(5, 0, 100);
        point.transform.rotation = Quaternion.Euler(0, 30, 0);
        runner.SendMessage("OnTriggerEnter", point.GetComponent<Collider>());

        // 0.9 s at top speed 0 stays under the one-second limit. The three frames at 16 move the
        // rider, which resets the stuck timer, so the next 0.9 s still does not respawn it.
        SetTopSpeed(runner, 0);
        Engine.RunFor(0.9f);
        SetTopSpeed(runner, 16);
        Engine.Run(3);
        SetTopSpeed(runner, 0);
        Engine.RunFor(0.9f);
        Assert.NotEqual(point.transform.position, runner.transform.position);

        // Another 0.2 s makes 1.1 s without movement, past the limit. The rider jumps to the save
        // point with its 30 degree yaw, and that player's camera base follows to the same place
        // and heading.
        Engine.RunFor(0.2f);
        Assert.Equal(point.transform.position, runner.transform.position);
        Assert.Equal(30f, runner.transform.eulerAngles.y, 2);
        CamBasePos cam = CameraMgr.Instance.GetCamBasePos(PlayerNum.Player_Num2);
        Assert.Equal(runner.transform.position, cam.transform.position);
        Assert.Equal(30f, cam.transform.eulerAngles.y, 2);

        // A respawn point at zero sends the rider to its own start.
        runner.SetRespawnObj(TestKit.Obj("ZeroPoint"));
        // Top speed is still 0, so the rider is stuck again and 1.1 s respawns it. Player 1
        // staying beyond z = 10 shows that only the stuck rider was moved.
        Engine.RunFor(1.1f);
        Assert.Equal(new Vector3(1, 0, 2), runner.transform.position);
        Assert.True(race.Rider(PlayerNum.Player_Num1).transform.position.z > 10f);
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void Boost_LastsByGauge_AddsSpeed_WidensCamera_ShowsEffects_ThenAllReturn()
    {
        RaceScene race = Race(RIDING_GAME_MODE.FREE_MODE, 1);
        race.RunToGo();
        RunnerControll runner = race.Rider(PlayerNum.Player_Num1);
        Assert.Equal(CamDefine.camFieldOfView1P, runner.flexibleCam.fieldOfView);
        // Two seconds of running let the gauge fill before the boost.
        Engine.RunFor(2f);
        GameObject highSpeed = TestKit.Get<GameObject>(race.Panel(0), "highSpeedEffect");

        // A full gauge of 6.72 lasts 0.336 s.
        runner.BoostUP();
        Engine.RunFor(0.3f);
        // While boosting, the speed is 20, which is 4 above the top speed of 16. The camera also
        // widens, the high-speed effect is on, the run animation plays at 2.5 and an effect object
        // is attached.
        Assert.Equal(20f, runner.runnerRigidbody.velocity.magnitude, 3);
        Assert.Equal(CamDefine.boostFieldOfView1P, runner.flexibleCam.fieldOfView);
        Assert.True(highSpeed.activeSelf);
        Assert.Equal(2.5f, runner.myAnimator.GetFloat("runSpeedVal"));
        Assert.NotNull(Child<EffectObj>(runner));

        // By 0.7 s the gauge is spent and every boost change is undone: speed 16, normal view,
        // effect hidden and removed, animation back at 1.5.
        Engine.RunFor(0.4f);
        Assert.False(runner.bBoostUP);
        Assert.Equal(16f, runner.runnerRigidbody.velocity.magnitude, 3);
        Assert.Equal(CamDefine.camFieldOfView1P, runner.flexibleCam.fieldOfView);
        Assert.False(highSpeed.activeSelf);
        Assert.Equal(1.5f, runner.myAnimator.GetFloat("runSpeedVal"));
        Assert.Null(Child<EffectObj>(runner));
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void Jump_Lifts_PullsDown_AirSpeedByGround_LandsOnGround_LandingEffect()
    {
        RaceScene race = Race(RIDING_GAME_MODE.FREE_MODE, 1);
        // A box of height 1 centred at y = -0.5 puts the ground's top at y = 0 under the rider.
        BoxCollider ground = TestKit.Obj("Road").AddComponent<BoxCollider>();
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.size = new Vector3(100, 1, 2000);
        race.RunToGo();
        RunnerControll runner = race.Rider(PlayerNum.Player_Num1);
        runner.runnerRigidbody.mass = 70;
        Animator animator = runner.myAnimator;
        Assert.True(runner.Check_IsGround());

        // The jump sets an upward speed of 5 and the IsJump parameter at once, before any frame
        // runs.
        runner.RunnerJump();
        Assert.Equal(5f, runner.runnerRigidbody.velocity.y, 3);
        Assert.True(animator.GetBool("IsJump"));
        Engine.Run(20);
        float height = runner.transform.position.y;
        Assert.True(height > 0.6f);
        // 700 per second on 70 slows the rise by 10 per second, still rising after 20 frames.
        Assert.InRange(runner.runnerRigidbody.velocity.y, 1f, 2f);

        // Leaving the start state sets JumpAirSpeed to 1 / height - 0.4; at a height of 0.8 that
        // is 1.25 - 0.4 = 0.85.
        ScriptableObject.CreateInstance<RunnerJumpStart>().OnStateExit(animator, state, 0);
        Assert.Equal(1f / height - 0.4f, animator.GetFloat("JumpAirSpeed"), 3);
        // The air state is driven by hand with one update per stepped frame. The loop stops when
        // bJump clears and gives up after 300 frames.
        RunnerJumpAirState air = ScriptableObject.CreateInstance<RunnerJumpAirState>();
        air.OnStateEnter(animator, state, 0);
        air.OnStateUpdate(animator, state, 0);
        Assert.True(runner.bJump);
        for (int frame = 0; frame < 300 && runner.bJump; frame++)
        {
            Engine.Step();
            air.OnStateUpdate(animator, state, 0);
        }
        // Landing clears IsJump, zeroes the vertical speed and leaves the rider grounded; leaving
        // the air state then resets JumpAirSpeed to 1.
        Assert.False(animator.GetBool("IsJump"));
        Assert.Equal(0f, runner.runnerRigidbody.velocity.y);
        Assert.True(runner.Check_IsGround());
        air.OnStateExit(animator, state, 0);
        Assert.Equal(1f, animator.GetFloat("JumpAirSpeed"));

        // Entering the end state attaches a landing effect that is gone within 1.1 s.
        ScriptableObject.CreateInstance<RunnerJumpEndState>().OnStateEnter(animator, state, 0);
        Assert.NotNull(Child<EffectObj>(runner));
        Engine.RunFor(1.1f);
        Assert.Null(Child<EffectObj>(runner));
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void Keyboard_PressesPlayerOnesButtons_SteerBrakeBoostJump()
    {
        RaceScene race = Race();
        TestKit.Make<EditorInput>("EditorInput");
        race.RunToGo();
        RunnerControll runner = race.Rider(PlayerNum.Player_Num1);

        // Each key is held for two frames and released before the next one, so each steer reading
        // comes from one key.
        Input.PressKey(KeyCode.LeftArrow);
        Engine.Run(2);
        Assert.Equal(-1f, runner.GetSteer());
        Input.ReleaseKey(KeyCode.LeftArrow);
        Input.PressKey(KeyCode.RightArrow);
        Engine.Run(2);
        Assert.Equal(1f, runner.GetSteer());
        Input.ReleaseKey(KeyCode.RightArrow);
        Input.PressKey(KeyCode.DownArrow);
        Engine.Run(2);
        Assert.Equal(0f, runner.GetSteer());
        Assert.Equal(1f, runner.breakAmount);
        Input.ReleaseKey(KeyCode.DownArrow);
        // Control and Up pressed in the same frame release the brake and start both a jump and a
        // boost. Player 2 does not jump, so the keys act only on player 1.
        Input.PressKey(KeyCode.LeftControl);
        Input.PressKey(KeyCode.UpArrow);
        Engine.Step();
        Assert.Equal(0f, runner.breakAmount);
        Assert.True(runner.bJump);
        Assert.True(runner.bBoostUP);
        Assert.False(race.Rider(PlayerNum.Player_Num2).bJump);
        TestKit.AssertNoErrors();
    }

    /// <summary>
    /// Makes a named, tagged object with a box collider; the default tag is Untagged.
    /// </summary>
    static Collider Obstacle(string name, string tag = "Untagged")
    {
        GameObject obj = TestKit.Obj(name);
        obj.tag = tag;
        return obj.AddComponent<BoxCollider>();
    }

    [Fact]
    public void Crash_OnObstacleOnSensorSide_WallFlag_Recovers()
    {
        RaceScene race = Race();
        race.RunToGo();
        RunnerControll runner = race.Rider(PlayerNum.Player_Num1);
        RiderControll rider = runner.GetComponent<RiderControll>();
        // The sensor is wired to the rider and set to the right side, which picks the Crash_RIGHT
        // animation.
        RiderCrashSensor sensor = TestKit.Make<RiderCrashSensor>("CrashSensor", "riderObj", rider, "crashSide", RiderCrashSide.RIGHT);
        sensor.transform.parent = runner.transform;
        List<AudioClip> clips = race.sound.myAudio.playedClips;

        sensor.SendMessage("OnTriggerEnter", Obstacle("Rock"));
        Assert.True(rider.Check_IsDamageState());
        Assert.Equal("Crash_RIGHT", runner.myAnimator.currentState);
        Assert.Same(race.sound.stunSound, clips.Last());

        // Damaged: stopped at speed 0, not turning, and no second crash until it recovers; then it runs on.
        sensor.SendMessage("OnTriggerEnter", Obstacle("Wall", "RoadWall"));
        // No new clip plays for the wall while the rider is damaged, so the last clip is still the
        // stun sound.
        Assert.Same(race.sound.stunSound, clips.Last());
        Engine.Step();
        Vector3 crashed = runner.transform.position;
        // Full steer is held through the damage to show the rider does not turn. Position, yaw and
        // speed label are compared as one tuple.
        runner.RunnerTurn(1f);
        Engine.RunFor(1.4f);
        Assert.Equal((crashed, 0f, "0"), (runner.transform.position, runner.transform.eulerAngles.y, SpeedLabel(race, 0)));
        // Steer is released before recovery so the yaw stays 0. By 1.6 s in all, the rider has
        // recovered and runs at 16 again.
        runner.RunnerTurn(0f);
        Engine.RunFor(0.2f);
        Assert.False(rider.Check_IsDamageState());
        Assert.Equal(16f, runner.runnerRigidbody.velocity.z, 3);
        // A RoadWall hit while running plays the bike crash sound rather than the stun sound.
        sensor.SendMessage("OnTriggerEnter", Obstacle("Wall", "RoadWall"));
        Assert.Same(race.sound.bikeCrashSound, clips.Last());
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void Crash_IgnoresOwnCollidersMarkers_AndAirGoalBoostTutorial()
    {
        RaceScene race = Race();
        race.RunToGo();
        RunnerControll runner = race.Rider(PlayerNum.Player_Num1);
        RiderControll rider = runner.GetComponent<RiderControll>();
        RiderCrashSensor sensor = TestKit.Make<RiderCrashSensor>("CrashSensor", "riderObj", rider);
        sensor.transform.parent = runner.transform;
        Collider marker = Obstacle("JumpObj");
        marker.gameObject.AddComponent<GizmoObject>();
        // The rider's own collider, the marker names and one object for each of the eleven tags
        // below must all pass without damage.
        List<Collider> ignored = new List<Collider> { runner.GetComponent<BoxCollider>(), marker, Obstacle("Waypoint_12"), Obstacle("WayEnterCollider") };
        foreach (string tag in new[] { "TrickyTag", "RespawnObj", "FieldItem", "Jump", "JumpTrigger", "TutorialTrigger", "BrakeTrigger", "NpcCheerPoint", "RaceRoad", "WayPoint", "TransparentCheck" })
        {
            ignored.Add(Obstacle("Marker", tag));
        }
        foreach (Collider other in ignored)
        {
            sensor.SendMessage("OnTriggerEnter", other);
        }
        Assert.False(rider.Check_IsDamageState());

        // One rock is tried while jumping, while boosting and after the goal, each flag cleared
        // before the next so only one applies.
        Collider rock = Obstacle("Rock");
        runner.RunnerJump();
        sensor.SendMessage("OnTriggerEnter", rock);
        runner.bJump = false;
        runner.BoostUP();
        sensor.SendMessage("OnTriggerEnter", rock);
        runner.bBoostUP = false;
        race.GoalIn(PlayerNum.Player_Num1);
        sensor.SendMessage("OnTriggerEnter", rock);
        Assert.False(rider.Check_IsDamageState());

        // In a fresh tutorial race the rock hits with no jump, boost or goal and still causes no
        // damage.
        race = Race(RIDING_GAME_MODE.TUTORIAL, 1);
        race.RunToGo();
        runner = race.Rider(PlayerNum.Player_Num1);
        sensor = TestKit.Make<RiderCrashSensor>("CrashSensor", "riderObj", runner.GetComponent<RiderControll>());
        sensor.transform.parent = runner.transform;
        sensor.SendMessage("OnTriggerEnter", Obstacle("Rock"));
        Assert.False(runner.GetComponent<RiderControll>().Check_IsDamageState());
        TestKit.AssertNoErrors();
    }

    [Fact]
    public void CharacterModels_ClothReplacesDefaultParts_PropsKept_AnimationOnAll_RiderWearsClothOrEquipment()
    {
        TestKit.Reset();
        CharacterDB steve = TestKit.NewSave();
        GameObject propPrefab = TestKit.Obj("PropPrefab");
        // The prop prefab carries an Animator so the animation calls reach it.
        propPrefab.AddComponent<Animator>();
        Resources.Register("Prefabs/Prop", propPrefab);
        MultySceneCharModel model = TestKit.Make<MultySceneCharModel>("Model");
        Animator body = model.gameObject.AddComponent<Animator>();
        model.SetAnimator();
        model.Progress_AddEquipmentPartsByItemData(SteveUnderWear.sUWHeadSetup, SteveUnderWear.sUWHeadMaterial);
        GameObject prop = model.Progress_CharacterAttachObj("Prefabs/Prop", "Prop");
        Assert.Same(model.transform, prop.transform.parent);

        model.ChangeCloth(99);
        Engine.Step();
        // Cloth 99 leaves one setup part beside the prop. Cloth 1 replaces it with three parts
        // placed after the prop, and the prop stays.
        Assert.Equal(new[] { "st_04_a_001_setup", "Prop" }, Children(model));
        model.ChangeCloth(1);
        Engine.Step();
        Assert.Equal(new[] { "Prop", "st_02_a_002_setup", "st_02_b_002_setup", "st_02_c_002_setup" }, Children(model));
        // The first skinned part wears the material named like its setup part without the suffix.
        Assert.Equal("st_02_a_002", Child<SkinnedMeshPart>(model).material.name);

        model.Progress_PlayAnimation("Win");
        Assert.Equal("Win", body.currentState);
        Assert.Equal("Win", prop.GetComponent<Animator>().currentState);
        // A prop without an Animator is attached but not driven.
        Resources.Register("Prefabs/Plain", TestKit.Obj("PlainPrefab"));
        model.Progress_CharacterAttachObj("Prefabs/Plain", "Plain");
        model.Progress_PlayAnimation("Lose");
        Assert.Equal("Lose", prop.GetComponent<Animator>().currentState);

        // In the race: player 2 wears cloth 1; player 1 its starter gear and bike, the basic underwear where none is equipped.
        steve.items.Find(item => item.itemType == ITEM_TYPE.EQUIP_WEAR_JERSEY).bEquip = false;
        GameStruct.Instance.startPlayerInfo[PlayerNum.Player_Num2] = 1;
        ItemDB.Set_TutorialVersion(11);
        RaceScene race = RaceScene.Build(RIDING_GAME_MODE.PVE_4PLAYER, 4);
        race.RunToGo();
        // Both riders start with GroundWheel and RespawnPoint. Player 1 then has six character
        // parts and six bike parts, and player 2 only the three cloth parts.
        Assert.Equal(new[] { "GroundWheel", "RespawnPoint", "st_02_a_002_setup", "st_04_b_001_setup", "st_02_c_002_setup", "st_02_f_002_setup", "st_02_d_002_setup",
            "st_02_e_002_setup", "bk_01_a_001_setup", "bk_01_b_001_setup", "bk_01_c_001_setup", "bk_01_d_001_setup", "bk_01_e_001_setup", "bk_01_f_001_setup" },
            Children(race.Rider(PlayerNum.Player_Num1)));
        Assert.Equal(new[] { "GroundWheel", "RespawnPoint", "st_02_a_002_setup", "st_02_b_002_setup", "st_02_c_002_setup" },
            Children(race.Rider(PlayerNum.Player_Num2)));
        TestKit.AssertNoErrors();
    }
}
