/*
 * Drives one tutorial step in two phases. On start it sets the speech text, plays the popup sound
 * and shows the skip button only after 0.8 real seconds. The button unlocks the screen, resets the
 * task count and points at taskRoom, then waits until HomeScene reports the task finished before
 * handing over.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 1. 조합메뉴를 눌러 우도 아이스크림을 만들자
/// </summary>
public class HomeSceneStreet04 : MonoBehaviour
{
	public int tutorialVersion;
    // 텍스키
	public int texKey;
    // 화면 우측 상단에 뜨는 것
	public HOME_ROOM taskRoom;

	[SerializeField]
	private GameObject disableObj;
	
	[SerializeField]
	private UILabel mrLeeSpeech;

	[SerializeField]
	private GameObject nextTutorialElement;

    
    [HeaderAttribute("튜토리얼 스킵 부분")]
    [SerializeField]
    private BoxCollider buttonCollider;

    [SerializeField]
    private GameObject skipObj;

    private void Start()
	{
		mrLeeSpeech.TextKey = texKey;
		SoundMgr.Instance.myAudio.PlayOneShot(SoundMgr.Instance.popupSound);

        buttonCollider.enabled = false;
        skipObj.SetActive(false);

        StartCoroutine(Progress_SkipActive());
    }

    IEnumerator Progress_SkipActive()
    {
        // This is a realtime wait, so the delay still ends when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(0.8f);
        buttonCollider.enabled = true;
        skipObj.SetActive(true);
    }

    // 버튼을 누르면 사라지고..
    public void Button_NextTutorial()
	{
		HomeScene.Instance.ScreenLock = false;
		// 타스크 
		HomeScene.Instance.Init_TaskCount();
		HomeScene.Instance.Progress_TutoArrowActive(taskRoom);
		disableObj.SetActive(false);

		// 종료체크
		StartCoroutine(Progress_TaskFinish());
    }

	IEnumerator Progress_TaskFinish()
	{
		while(!HomeScene.Instance.Check_TutoTaskFinish())
		{
			yield return null;
		}

		gameObject.SetActive(false);
		nextTutorialElement.SetActive(true);

		// The version is written only once the polled task check has passed.
		ItemDB.Set_TutorialVersion(tutorialVersion);
	}
}
