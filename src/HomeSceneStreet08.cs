/*
 * A talk-only tutorial step: it sets the speech text, plays the popup sound and keeps the skip
 * collider and object off for 0.8 unscaled seconds. Its button hides this step and activates
 * nextTutorialElement.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 영업용 우도 아이스크림을 카운터 옆에 두자.
/// Description 아이스 냉장고 설치 하는 것
/// </summary>
public class HomeSceneStreet08 : MonoBehaviour
{
	[SerializeField]
	private UILabel mrLeeSpeech;


    [HeaderAttribute("튜토리얼 스킵 부분")]
    [SerializeField]
    private BoxCollider buttonCollider;

    [SerializeField]
    private GameObject skipObj;

    [SerializeField]
	private GameObject nextTutorialElement;

	private void Start()
	{
		mrLeeSpeech.TextKey = 60002377;
		SoundMgr.Instance.myAudio.PlayOneShot(SoundMgr.Instance.popupSound);

        // Both stay off until Progress_SkipActive turns them on, so the button does not respond
        // during the delay.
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

    public void Button_NextTutorial()
	{
		gameObject.SetActive(false);
		nextTutorialElement.SetActive(true);
	}
}
