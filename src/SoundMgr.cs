using UnityEngine;

/// <summary>
/// Scene-level sound player holding every effect clip, assigned in the inspector and played through
/// one shared AudioSource.
/// </summary>
public class SoundMgr : MonoBehaviour {

	public static SoundMgr Instance
	{
		get
		{
			// Null until a SoundMgr has run Awake; unlike SocialManager this object is not kept
			// across scene loads.
			return instance;
		}
	}

    //싱글톤
    private static SoundMgr instance = null;

    [Header("캐릭터 선택")] // 캐릭터가 선택될 때 재생되는 노이즈 사운드
    public AudioClip charSelectSound;

    [Header("운동 사운드")] // 운동하기로부터 재생되는 런닝머신, 자전거, 트램폴린 소리
    public AudioClip steminaSound;
    public AudioClip cyclesSound;
    public AudioClip trampolineSoundST;
    public AudioClip trampolineSoundDE;
    public AudioClip trampolineSoundMA;

    [Header("홈 공통 사운드")] // 홈에서 재생되는 공용 사운드
    public AudioClip office_Task_Finish;
    public AudioClip completeExcercise;
    public AudioClip restComplete;
    public AudioClip street_Dog;
    public AudioClip popup_LevelUp; // 타운의 레벨업 Popup에 배치

    [Header("스티브 오피스 사운드")] // 스티브 오피스에서 스티브가 작업 선택시 재생되는 사운드
    public AudioClip videoMeetingST;
    public AudioClip dailyWorkST;
    public AudioClip ideaWorkST;
    public AudioClip steve_Office_Phone;

    [Header("스티브 홈 사운드")] // 스티브 홈에서 스티브가 작업 선택시 재생되는 사운드
    public AudioClip rcCarST;
    public AudioClip dronST;

    [Header("마리에 오피스 사운드")] // 마리에 오피스에서 마리에가 작업 선택시 재생되는 사운드
    public AudioClip photographicMA;
    public AudioClip clothCutMA;
    public AudioClip ironingMA;
    public AudioClip sewingMA;

    [Header("마리에 홈 사운드")] // 마리에 홈에서 마리에가 작업 선택시 재생되는 사운드
    public AudioClip sleepMA;
    public AudioClip catPlayMA;

    [Header("드비토 오피스 사운드")] // 드비토 오피스에서 드비토가 작업 선택시 재생되는 사운드
    public AudioClip knifeRepairDE;
    public AudioClip slicingVegetablesDE;
    public AudioClip cookingSoupDE;
    public AudioClip cookingPastaDE;
    public AudioClip juicingDE;

    [Header("드비토 홈 사운드")] // 드비토 홈에서 드비토가 작업 선택시 재생되는 사운드
    public AudioClip sleepDE;
    public AudioClip eatDeliveryCoolDE;
    public AudioClip ukuleleDE;
    public AudioClip flowerManageDE;
    public AudioClip basketBallDE;

    [Header("인벤토리 - 사운드")]
    public AudioClip enchantSound;
    public AudioClip itemRepairSound;
    public AudioClip buySound;

    [Header("홈 - 사운드")]
    public AudioClip racingStartbus; // 홈에서 시작하기를 눌렀을 때, 레이스 씬으로 넘어가기 전에 재생되는 차량 지나가는 사운드
    public AudioClip homeSwipe;       // 홈에서 좌로우로 전환될 때 재생되는 사운드

    [Header("레이스 - 준비 사운드")]
    public AudioClip countDownGo;
    public AudioClip countDownConting;

    [Header("레이스 - 자전거 사운드")]
    public AudioClip bikeCrashDevito;
    public AudioClip bikeCrashMarie;
    public AudioClip bilkeCrashSteve;
    public AudioClip bikeCrashSound;
    public AudioClip bikeLandingSound;
    public AudioClip driftSound;

    [Header("레이스 - 스킬 사운드")]
    public AudioClip skill1990;             // 레이스 씬 - 스킬(1990) 사용시 재생되는 사운드
    public AudioClip skillAllEars;          // 레이스 씬 - 스킬(Big Ears) 사용시 재생되는 사운드
    public AudioClip skillRightKick;        // 레이스 씬 - 스킬(Right Kick) 사용시 재생되는 사운드
    public AudioClip skillRoller;           // 레이스 씬 - 스킬(Bell Roller) 사용시 재생되는 사운드
    public AudioClip skillSuperMan;         // 레이스 씬 - 스킬(Super Man) 사용시 재생되는 사운드
    public AudioClip skillThomas;           // 레이스 씬 - 스킬(Thomas) 사용시 재생되는 사운드

    [Header("레이스 - 스킬 성공 사운드")]
    public AudioClip skillSuccessDevito;    // 레이스 씬 - 드비토가 정답을 맞출 시 "오! 성공!"의 사운드 재생
    public AudioClip skillSuccessMarie;     // 레이스 씬 - 마리에가 정답을 맞출 시 "오! 성공!"의 사운드 재생
    public AudioClip skillSuccessSteve;     // 레이스 씬 - 스티브가 정답을 맞출 시 "오! 성공!"의 사운드 재생

    [Header("레이스 - 종료 사운드")]
    public AudioClip singleWin;             // 레이스 씬 - 레이스 예선에서 승리했을 시 사운드
    public AudioClip singleLose;            // 레이스 씬 - 레이스 예선에서 패배했을 시 사운드
    public AudioClip droppedWhileRacing;    // 레이스 씬 - 레이스 종료 시 드롭모션 종료시 재생되는 추락사운드

    [Header("레이스 - 기타")]
    public AudioClip respawnSound;          // 레이스 씬 - 레이스 도중 넘어질 시 재생되는 부활 사운드
    public AudioClip stunSound;             // 레이스 씬 - 장애물과 부딪혀 넘어졌을 때 재생되는 스턴 사운드

    [Header("UI - 버튼")]
    public AudioClip touchSound; // Popup, 단순 클릭에 배치
    public AudioClip menuButton; // 주사위, 홈에서 오른쪽 중간 메뉴에 배치
    /// <summary>
    /// Which clip a popup uses depends on its settings, so some prefabs such as bike VR or joystick
    /// size need it assigned directly.
    /// </summary>
    public AudioClip popupSound; // 음... 사운드 설정마다 다른데, 자전거VR, 조이스틱 사이즈 등을 프리팹에 직접 대입해주어야 함
    public AudioClip clickSound; // 단순 클릭

    [Header("미사용이거나 애매함")]
    public AudioClip rewardPopupSound; // 풀길에 필요할 수도 있어서, 아직 배치해 놓지 않음

    public AudioSource myAudio;

	void Awake () {
        // The last SoundMgr to awaken replaces the reference.
        instance = this;   
		// Requires an AudioSource on the same GameObject; without one every play call fails.
		myAudio = GetComponent<AudioSource> ();
	}

    /// <summary>
    /// 볼륨 설정이 없는 버전
    /// </summary>
    /// <param name="audioClip"></param>
    public void PlayOneShot(AudioClip audioClip)
	{
		// Plays at the full source volume.
		myAudio.volume = 1f;
		myAudio.PlayOneShot (audioClip);
	}

    /// <summary>
    /// 볼륨 설정이 있는 버전
    /// </summary>
    /// <param name="audioClip"></param>
    /// <param name="volume"></param>
    public void PlayOneShot(AudioClip audioClip, float volume)
    {
        // The volume scales this shot only; clips already playing and later calls keep the
        // source volume.
        myAudio.PlayOneShot(audioClip, volume);
    }

    public void Stop()
	{
		// Stop halts every clip started on this source, not just the most recent one.
		myAudio.Stop ();
	}
}
