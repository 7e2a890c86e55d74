using UnityEngine;

/// <summary>
/// Drives a runner on foot during a race. Each frame Update sets the rigidbody's horizontal
/// velocity to forward times the run top speed, drains or fills the booster gauge, respawns the
/// runner when it stays stuck, and reports speed and rank weight to PlayUIManager. RunnerTurn
/// stores steering that FixedUpdate turns into yaw. RunnerJump lifts the runner, and
/// RunnerJumpAirState clears bJump on landing. Init_Player dresses the model and leaves it
/// inactive, and Init_LvPerInGameStat fills the stats that Update reads. Pause, game end and the
/// rider's damage state stop movement.
/// </summary>
public class RunnerControll : MonoBehaviour, IRespawn
{

    DownHillRider downHillRider;

    PlayUIManager playUIManager;

    PlayerRaceData playerData;

    // Minimap
    public MinimapCamera myMinimap;

    // world ui facing
    public WorldFollow worldFollower;

    public Animator myAnimator;
    

    public Rigidbody runnerRigidbody;

    public FlexibleCam flexibleCam;

    public GameObject respawnObj;

    public WheelCollider forGroundCollider;

    public AudioSource runnerSound;

    GameObject rankMarkerObj;

    Vector3 vecBeforeRunnerPos;
    /// <summary>
    /// Stat block read every frame for run speed and booster values. Init_LvPerInGameStat fills it
    /// field by field.
    /// </summary>
    InGameStatData curLvPerInGameStat = new InGameStatData();

    EffectObj boosterEff;
    CharacterDB curDBPack;
    [SerializeField]
    float TunningPerSecond = 40.0f;
    float steer;

    public float modiBooster;
    float steerAmount;
    public float breakAmount;
    public float boostTime;
    public float boostGage;
    bool bGoalIn;
    public bool bJump;
    public bool bBoostUP; // true 일땐 부스터를 사용중
    public bool bGameEnd;
    /// <summary>
    /// Seconds of near-standstill left before an automatic respawn.
    /// </summary>
    float fRemainPosTime = 1.0f;
    
    public const float fRunSpeed = 8.0f;
    public const float fJumpVal = 5.0f;
    public double dRankWeight;  // 1등 순서로 정리해서 주행 거리 + 남은 거리가 낮은 사람
    public double dRankWeightSourse;
    PlayerNum playerNum;
    /// <summary>
    /// Unity runs Awake before Start. Start then sets runSpeedVal to 1.5, the same value restored
    /// when a boost ends. When ItemDB has no character DB, it returns before resetting
    /// TunningPerSecond and fetching playerData for the current playerNum.
    /// </summary>
    void Start()
    {
        myAnimator = gameObject.GetComponent<Animator>();
        playUIManager = PlayUIManager.Instance;
        myAnimator.SetFloat("runSpeedVal", 1.5f);
        curDBPack = ItemDB.Get_CharacterDB();
        if(curDBPack == null)
        {
            return;
        }
        TunningPerSecond = 40.0f;

        playerData = DownHillRider.Instance.GetPlayerData(playerNum);
    }

    /// <summary>
    /// With no character DB this returns early, which leaves runnerRigidbody unassigned and
    /// downHillRider unset until Init_Player provides one.
    /// </summary>
    void Awake()
    {
        curDBPack = ItemDB.Get_CharacterDB();
        if (curDBPack == null)
        {
            return;
        }
        downHillRider = DownHillRider.Instance;
        runnerRigidbody = gameObject.GetComponent<Rigidbody>();
    }


    //### 플레이어 초기화
    public void Init_Player(DownHillRider downHillRiderMain, PlayerNum num, int iMultyModeClothIdx)
    {
        downHillRider = downHillRiderMain;
        playerNum = num;
        // Looks up the multiplayer outfit by index. A part is attached only when both its model
        // path and its material path are non-null, so a half-filled row skips that part.
        MultyRacingClothData multyRacingCloth = TableManager.GetInstance().GetMultyRacingClothData(iMultyModeClothIdx);
        if (multyRacingCloth != null)
        {
            if (multyRacingCloth.strHelmatPath != null && multyRacingCloth.strHelmatMatPath != null)
                AddEquipmentPartsByItemData(multyRacingCloth.strHelmatPath, multyRacingCloth.strHelmatMatPath);
            if (multyRacingCloth.strJerseyPath != null && multyRacingCloth.strJerseyMatPath != null)
                AddEquipmentPartsByItemData(multyRacingCloth.strJerseyPath, multyRacingCloth.strJerseyMatPath);
            if (multyRacingCloth.strPantsPath != null && multyRacingCloth.strPantsMatPath != null)
                AddEquipmentPartsByItemData(multyRacingCloth.strPantsPath, multyRacingCloth.strPantsMatPath);
            if (multyRacingCloth.strGlovePath != null && multyRacingCloth.strGloveMatPath != null)
                AddEquipmentPartsByItemData(multyRacingCloth.strGlovePath, multyRacingCloth.strGloveMatPath);
            if (multyRacingCloth.strShosePath != null && multyRacingCloth.strShoseMatPath != null)
                AddEquipmentPartsByItemData(multyRacingCloth.strShosePath, multyRacingCloth.strShoseMatPath);
            if (multyRacingCloth.strSafePadPath != null && multyRacingCloth.strSafePadMatPath != null)
                AddEquipmentPartsByItemData(multyRacingCloth.strSafePadPath, multyRacingCloth.strSafePadMatPath);
            if (multyRacingCloth.strFramePath != null && multyRacingCloth.strFrameMatPath != null)
                AddEquipmentPartsByItemData(multyRacingCloth.strFramePath, multyRacingCloth.strFrameMatPath);
            if (multyRacingCloth.strSusPath != null && multyRacingCloth.strSusMatPath != null)
                AddEquipmentPartsByItemData(multyRacingCloth.strSusPath, multyRacingCloth.strSusMatPath);
            if (multyRacingCloth.strCrankPath != null && multyRacingCloth.strCrankMatPath != null)
                AddEquipmentPartsByItemData(multyRacingCloth.strCrankPath, multyRacingCloth.strCrankMatPath);
            if (multyRacingCloth.strFrontWPath != null && multyRacingCloth.strFrontWMatPath != null)
                AddEquipmentPartsByItemData(multyRacingCloth.strFrontWPath, multyRacingCloth.strFrontWMatPath);
            if (multyRacingCloth.strRearWPath != null && multyRacingCloth.strRearWMatPath != null)
                AddEquipmentPartsByItemData(multyRacingCloth.strRearWPath, multyRacingCloth.strRearWMatPath);
            if (multyRacingCloth.strSeatPath != null && multyRacingCloth.strSeatMatPath != null)
                AddEquipmentPartsByItemData(multyRacingCloth.strSeatPath, multyRacingCloth.strSeatMatPath);
            
        }
        else if(multyRacingCloth == null)
        {
            // With no outfit row, the runner is dressed and given a bike from the character DB
            // instead.
            AssemblyCharacter.Progress_WearEquip(gameObject, curDBPack);
            AssemblyCharacter.Progress_BikeEquip(gameObject, curDBPack);
        }
        // The runner ends inactive after setup.
        gameObject.SetActive(false);
    }


    void Update()
    {
        if (playUIManager.Check_IsPause == true)
        {
            return;
        }
        if (bGameEnd == true)
        {
            runnerRigidbody.velocity = Vector3.zero;
            return;
        }
        // Crashed (RiderControll's damage time): the rider stands still and shows speed 0.
        if (playerData.GetRider.Check_IsDamageState())
        {
            runnerRigidbody.velocity = Vector3.zero;
            playUIManager.SetSpeedLabel(playerNum, 0);
            return;
        }

        // Speed shown on the HUD is the velocity magnitude times 2.7 and is cut to an int, so a
        // magnitude of 10 shows 27. Readings under 0.05 are forced to 0.
        float curSpeed = runnerRigidbody.velocity.magnitude * 2.7f;
        if (curSpeed < 0.05)
        {
            curSpeed = 0.0f;
        }
        
        playUIManager.SetSpeedLabel(playerNum, (int)curSpeed);


        Vector3 moveVelocity = runnerRigidbody.transform.forward;
        moveVelocity.Normalize();
        Vector3 velocity = runnerRigidbody.velocity;
        float topSpeedVal = curLvPerInGameStat.runTopSpeed;
        // The gauge and the timer are tied by a factor of 20. BoostUP sets boostTime to gauge
        // times 0.05, and here the gauge is rebuilt as time times 20. Example: a gauge of 8.4
        // gives 0.42 s, and after 0.1 s the gauge reads 6.4.
        if (bBoostUP == true)
        {
            // 부스터 사용 중 
            boostTime -= Time.deltaTime;
            boostGage = boostTime * 20;
            if (boostTime <= 0.0f)
            {
                flexibleCam.SetCameraFileOfView(this.downHillRider.GetRiderCount());
                playUIManager.Set_HighSpeedEffect(playerNum, false);
                if (boosterEff != null)
                {
                    boosterEff.DeadSelf();
                    boosterEff = null;
                }
                myAnimator.SetFloat("runSpeedVal", 1.5f);
                bBoostUP = false;
            }
            else
            {
                // The speed bonus applies only while time remains. On the frame the boost ends,
                // the base speed is used.
                topSpeedVal += 4.0f;
            }
        }

        
        // Horizontal velocity is set outright each frame, not accelerated, so the runner always
        // moves at exactly the top speed along its facing.
        moveVelocity *= topSpeedVal;

        if (bJump == true)
        {
            // While jumping, a downward pull of 700 per second is applied, scaled by the frame
            // time, pulling the rider back to the ground at any frame rate.
            runnerRigidbody.AddForce(0, -700 * Time.deltaTime, 0, ForceMode.Impulse);
        }

        // Keeps the current vertical velocity so gravity, the jump lift and the landing pull still
        // act.
        moveVelocity.y = velocity.y;

        runnerRigidbody.velocity = moveVelocity;
        

        if(bBoostUP == false)
        {
            // The gauge fills only while not boosting, at powerCharge times 2 per second. With the
            // multiplayer charge of 1.86 and a 0.02 s frame, that is 0.0744 per frame, capped by
            // Set_AddBoosterEnergy.
            float gageVal = Get_StatBoosterChargePerSeconds() * Time.deltaTime * 2.0f;
            Set_AddBoosterEnergy(gageVal);
        }
        
        Vector3 posVec = gameObject.transform.localPosition;
        float moveDist = (posVec - vecBeforeRunnerPos).magnitude;
        // Movement under 0.1 in a frame counts as stuck. A full second of stuck frames respawns
        // the rider and restarts the timer, and any larger step resets the timer.
        if (moveDist < 0.1f)
        {
            fRemainPosTime -= Time.deltaTime;
            if (fRemainPosTime < 0.0f)
            {
                Progress_Respawn();
                fRemainPosTime = 1.0f;
            }
        }
        else
        {
            fRemainPosTime = 1.0f;
        }

        vecBeforeRunnerPos = posVec;

        // Rank weight is the base from SetRankWeight plus 1% of the flat distance to the rank
        // marker, ignoring height. A base of 3 and a distance of 50 give 3.5.
        if (rankMarkerObj != null)
        {
            Vector3 myPosVec = transform.localPosition;
            myPosVec.y = 0.0f;
            Vector3 rankMarkerVec = rankMarkerObj.transform.localPosition;
            rankMarkerVec.y = 0.0f;
            Vector3 rankMarkerDist = rankMarkerVec - myPosVec;
            dRankWeight = dRankWeightSourse + (rankMarkerDist.magnitude * 0.01f);
            playUIManager.SetRecordRankWeight(playerNum, dRankWeight);
        }
    }

    void FixedUpdate()
    {
        if (playUIManager.Check_IsPause == true)
        {
            return;
        }

        // Rotation stops under the same pause, game-end and damage conditions as Update.
        if (bGameEnd == true || playerData.GetRider.Check_IsDamageState())
        {
            runnerRigidbody.velocity = Vector3.zero;
            return;
        }

        steer = steerAmount;//  RunnerTurn의 steerAmount값을 대입합니다
        // A steer of 1 at a 0.02 s step and 40 degrees per second turns 0.8 degrees.
        float turnAmount = steer * Time.deltaTime * TunningPerSecond;
        Vector3 turnRot = transform.rotation.eulerAngles;
        turnRot.y += turnAmount;
        transform.rotation = Quaternion.Euler(turnRot);

    }

    public float Get_StatBoosterChargePerSeconds()
    {
        return curLvPerInGameStat.powerCharge;
    }

    /// <summary>
    /// Adds to the gauge and clamps it at Get_MaxBoosterGage. Negative points are not clamped at
    /// zero.
    /// </summary>
    public void Set_AddBoosterEnergy(float point)
    {
        boostGage += point;
        if (boostGage > Get_MaxBoosterGage())
        {
            boostGage = Get_MaxBoosterGage();
        }
    }

    public float Get_MaxBoosterGage()
    {
        // modiBooster is a percentage bonus on maxPower. A maxPower of 6.72 with a modiBooster of
        // 25 gives 8.4.
        return curLvPerInGameStat.maxPower * (1.0f + modiBooster / 100.0f);
    }

    public void RunnerBreake(float amount)
    {
        breakAmount = amount;
    }

    public void RunnerTurn(float amount)
    {
        // Only stores the input. It takes effect in the next FixedUpdate.
        steerAmount = amount;
    }

    public void Progress_Respawn()
    {
        // A respawn marker at local zero sends the rider to its own start position.
        if(respawnObj.transform.localPosition == Vector3.zero)
        {
            gameObject.transform.localPosition = DownHillRider.Instance.GetPlayerData(playerNum).GetRider.Get_StartPos();
                runnerRigidbody.velocity = Vector3.zero;
            return;
        }
        // Otherwise the runner takes the marker's position and rotation with zero velocity. The
        // player's camera base is then moved to the same pose.
        GizmoObject gizmoObj = respawnObj.GetComponent<GizmoObject>();

        gameObject.transform.position = gizmoObj.transform.position;

        gameObject.transform.rotation = gizmoObj.transform.rotation;

        runnerRigidbody.velocity = Vector3.zero;

        CamBasePos camBasePos = CameraMgr.Instance.GetCamBasePos(playerNum);

        camBasePos.transform.position = gameObject.transform.position;

        camBasePos.transform.rotation = Quaternion.Euler(gameObject.transform.eulerAngles);
    }


    /// <summary>
    /// Ignored while bJump is set. It adds fJumpVal to the current vertical speed.
    /// RunnerJumpAirState clears bJump when the ground collider reports contact.
    /// </summary>
    public void RunnerJump()
    {
        if (bJump == true)
        {
            return;
        }
        
        Vector3 velocity = runnerRigidbody.velocity;
        
        velocity.y += fJumpVal;
        runnerRigidbody.velocity = velocity;
        bJump = true;
        myAnimator.SetBool("IsJump", bJump);
    }


    public bool Check_IsGround()
    {
        return forGroundCollider.isGrounded;
    }


    /// <summary>
    /// A second call during a boost does nothing. The boost length comes from the gauge at this
    /// moment, so 8.4 gives 0.42 s.
    /// </summary>
    public void BoostUP()
    {
        if (bBoostUP == true)
        {
            return;
        }

        bBoostUP = true;
        boostTime = boostGage * 0.05f;
        flexibleCam.SetBoostCameraFiledOfView(this.downHillRider.GetRiderCount());
        playUIManager.Set_HighSpeedEffect(playerNum, true);
        myAnimator.SetFloat("runSpeedVal", 2.5f);
        boosterEff = EffectMgr.GetInstance().FireEffect(EffectMgr.EFFECT_TYPE.PLAYSCENE_BOOSTER, gameObject, Vector3.zero);
    }

    /// <summary>
    /// Removes the boost effect and sets bGameEnd, which freezes Update and FixedUpdate. In
    /// PVE_4PLAYER it records the stage result with the star count for the final rank. In
    /// WORLD_GRAND_PRIX it only plays the arrival camera.
    /// </summary>
    public void Progress_Win()
    {
        if (boosterEff != null)
        {
            boosterEff.DeadSelf();
            boosterEff = null;
        }

        bGameEnd = true;
        myAnimator.SetBool("GoalIn", true);
        if (downHillRider.Get_GameMode() == RIDING_GAME_MODE.PVE_4PLAYER)
        {
            flexibleCam.PlayArrivalCamera();
            ItemDB.Get_CharacterDB().Get_ChapterManager().Set_StageClear(GameStruct.Instance.chapterIndex, GameStruct.Instance.stageIndex, playerData.Get_StarCountByResultRank());
        }
        else if (downHillRider.Get_GameMode() == RIDING_GAME_MODE.WORLD_GRAND_PRIX)
        {
            flexibleCam.PlayArrivalCamera();
        }
    }
    /// <summary>
    /// Same shutdown as Progress_Win. In PVE_4PLAYER the result is written through Set_ChapterClear
    /// on the character DB.
    /// </summary>
    public void Progress_Defeat()
    {

        if (boosterEff != null)
        {
            boosterEff.DeadSelf();
            boosterEff = null;
        }

        bGameEnd = true;
        myAnimator.SetBool("GoalIn", true);
        if (downHillRider.Get_GameMode() == RIDING_GAME_MODE.PVE_4PLAYER)
        {
            flexibleCam.PlayArrivalCamera();
            ItemDB.Get_CharacterDB().Set_ChapterClear(GameStruct.Instance.chapterIndex, GameStruct.Instance.stageIndex, playerData.Get_StarCountByResultRank());
        }
        else if (downHillRider.Get_GameMode() == RIDING_GAME_MODE.WORLD_GRAND_PRIX)
        {
            flexibleCam.PlayArrivalCamera();
        }
    }

    public void Progress_GoalIn()
    {
        // The guard makes goal handling run at most once per runner.
        if (bGoalIn == true)
        {
            return;
        }

        bGoalIn = true;
        playerData.Progress_GoalIn();
    }

    private void AddEquipmentPartsByItemData(string setupPath, string materialPath)
    {

        AssemblyCharacter.Process_CharacterAssembly(gameObject, setupPath, materialPath, 0);
    }


    /// <summary>
    /// Depth-first search that checks root itself before its children. It returns the first match
    /// or null.
    /// </summary>
    private Transform FindChildByName(string childName, Transform root)
    {
        if (root.name == childName)
        {
            return root.transform;
        }

        Transform targetTransform = null;
        foreach (Transform child in root)
        {
            targetTransform = FindChildByName(childName, child);
            if (targetTransform != null)
            {
                return targetTransform;
            }
        }

        return null;
    }
    
 

    /// <summary>
    /// Zeroes only the vertical velocity. RunnerJumpAirState calls it on landing.
    /// </summary>
    public void InitUpVelocity()
    {
        runnerRigidbody.velocity = new Vector3(runnerRigidbody.velocity.x, 0.0f, runnerRigidbody.velocity.z);
    }

    public bool GetGoalIn()
    {
        return bGoalIn;
    }

    public float GetSteer()
    {
        return steer;
    }

    public float GetBoosterGage()
    {
        // Returns the gauge divided by 100, so a gauge of 8.4 reads 0.084.
        return boostGage / 100.0f;
    }

    public PlayerNum GetPlayerNum()
    {
        return playerNum;
    }

    /// <summary>
    /// Copies each field into the runner's own stat block. In MULTY_GAME the copied values are
    /// replaced with fixed numbers, so every runner there has the same stats.
    /// </summary>
    public void Init_LvPerInGameStat(InGameStatData lvPerGameStat)
    {
        curLvPerInGameStat.bikeTopSpeed = lvPerGameStat.bikeTopSpeed;
        curLvPerInGameStat.ZTH = lvPerGameStat.ZTH;
        curLvPerInGameStat.runTopSpeed = lvPerGameStat.runTopSpeed;
        curLvPerInGameStat.jumpPower = lvPerGameStat.jumpPower;
        curLvPerInGameStat.maxPower = lvPerGameStat.maxPower;
        curLvPerInGameStat.powerCharge = lvPerGameStat.powerCharge;

        if (downHillRider.Get_GameMode() == RIDING_GAME_MODE.MULTY_GAME)
        {
            curLvPerInGameStat.bikeTopSpeed = 43.6f;
            curLvPerInGameStat.ZTH = 211.6f;
            curLvPerInGameStat.runTopSpeed = 16.0f;
            curLvPerInGameStat.jumpPower = 3.51096f;
            curLvPerInGameStat.maxPower = 6.72f;
            curLvPerInGameStat.powerCharge = 1.86f;
        }
    }

    public void SetRespawnObj(GameObject respawnSaveObj)
    {
        respawnObj = respawnSaveObj;
    }

    /// <summary>
    /// Stores the base weight and the marker used by Update, and sends the base at once so the HUD
    /// has a value before the next frame.
    /// </summary>
    public void SetRankWeight(double rankWeight, GameObject rankMarker) 
    {
        dRankWeightSourse = rankWeight;
        rankMarkerObj = rankMarker;
        playUIManager.SetRecordRankWeight(playerNum, dRankWeightSourse);
    }
}
