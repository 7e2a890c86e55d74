/*
 * A tutorial step that turns off the event system object, sets the speech text and shows the skip
 * control after 0.8 real seconds. One frame after start it calls each random box with false. Its
 * button calls them with true, reactivates the event system and saves tutorial version 11.
 */
using UnityEngine;
using System.Collections;

public class HomeSceneStreet09 : MonoBehaviour
{
	[SerializeField]
	private UILabel mrLeeSpeech;

    [HeaderAttribute("튜토리얼 스킵 부분")]
    [SerializeField]
    private BoxCollider buttonCollider;

    [SerializeField]
    private GameObject skipObj;

    [HeaderAttribute("할당 되어야할 랜덤박스")]
	[SerializeField]
	private RandomBoxObj[] randomBoxes;


	[HeaderAttribute("유니티 이벤트 시스템 처리")]
	[SerializeField]
	private GameObject eventSystem;

	private void Start()
	{
		// This stays off for the whole step; only Button_NextTutorial turns it back on.
		eventSystem.SetActive(false);

		mrLeeSpeech.TextKey = 60002373;
		SoundMgr.Instance.myAudio.PlayOneShot(SoundMgr.Instance.popupSound);

        buttonCollider.enabled = false;
        skipObj.SetActive(false);

        StartCoroutine(Progress_SkipActive());
		StartCoroutine(Progress_BoxArrow());
	}

	IEnumerator Progress_BoxArrow()
	{
		yield return null;
		for(int i = 0; i < randomBoxes.Length; i++)
		{
			randomBoxes[i].Progress_TutorialArrow(false);
		}
	}

    IEnumerator Progress_SkipActive()
    {
        yield return new WaitForSecondsRealtime(0.8f);
        buttonCollider.enabled = true;
        skipObj.SetActive(true);
    }

    public void Button_NextTutorial()
	{
		gameObject.SetActive(false);
		for(int i = 0; i < randomBoxes.Length; i++)
		{
			randomBoxes[i].Progress_TutorialArrow(true);
		}

		this.eventSystem.SetActive(true);
		ItemDB.Set_TutorialVersion(11);
	}
}
