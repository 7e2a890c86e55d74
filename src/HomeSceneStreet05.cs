/*
 * Shows the speech text and, after 0.8 real seconds, the skip button. The button unlocks the
 * screen, resets tasks and points at taskRoom. The step then ends once the task is finished and,
 * if levelUpPopup is assigned, that popup has closed.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 우도 아이스크림을 감옥에 헌납하자
/// </summary>
public class HomeSceneStreet05 : MonoBehaviour
{
	public int tutorialVersion;
	public int texKey;
	public HOME_ROOM taskRoom;

	[SerializeField]
	private GameObject disableObj;

	[SerializeField]
	private UILabel mrLeeSpeech;

	[SerializeField]
	private GameObject nextTutorialElement;

	[SerializeField]
	private GameObject levelUpPopup;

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

		StartCoroutine(Progress_TaskFinish());
	}

	IEnumerator Progress_TaskFinish()
	{
		// With no popup assigned, only the task check gates completion.
		if(levelUpPopup == null)
		{
			while(!HomeScene.Instance.Check_TutoTaskFinish())
			{
				yield return null;
			}
		}
		else
		{
			// Loops while either condition holds, and writes tutorial version 6 on each frame the
			// popup shows. For example, if the task finishes with the popup open, 6 keeps being
			// written until the popup closes, and then tutorialVersion overwrites it below.
			while(!HomeScene.Instance.Check_TutoTaskFinish() || levelUpPopup.activeSelf)
			{
				if(levelUpPopup.activeSelf)
					ItemDB.Set_TutorialVersion(6);
				yield return null;
			}
		}

		gameObject.SetActive(false);
		nextTutorialElement.SetActive(true);
		ItemDB.Set_TutorialVersion(tutorialVersion);
	}



}
