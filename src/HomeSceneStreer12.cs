/*
 * Runs one timed tutorial step: on start it hides the portrait and speech bar, shows the finger
 * hint and plays the popup sound. After timer seconds it hides itself, turns on home-scene swiping
 * and activates the next tutorial element.
 */
using UnityEngine;
using System.Collections;

public class HomeSceneStreer12 : MonoBehaviour
{
	public float timer;

	[SerializeField]
	private GameObject mibileUIs;

	[SerializeField]
	private UISprite mrLeeImg;
	[SerializeField]
	private GameObject mrLeeSpeechBar;

	[SerializeField]
	private UILabel mrLeeSpeechLabel;
	[SerializeField]
	private UISprite noticeArrowEff;
	[SerializeField]
	private UISprite fingerEff;

	[SerializeField]
	private string strDrLeeSpeech;

	[SerializeField]
	private GameObject nextTutorialElement;

	private void Start()
	{
		Init_PlatformSetting();


		mrLeeImg.gameObject.SetActive(false);
		mrLeeSpeechBar.gameObject.SetActive(false);
		fingerEff.gameObject.SetActive(true);


		// 팝업효과음 기본 재생
		GameObject SoundGo = GameObject.Find("SoundMgr");
		SoundMgr soundMgr = null;
		// Sound is optional: if no active SoundMgr object or component is found, the step
		// continues silently.
		if(SoundGo != null)
		{
			soundMgr = SoundGo.GetComponent<SoundMgr>();
			if(soundMgr != null)
			{
				soundMgr.myAudio.PlayOneShot(soundMgr.popupSound);
			}
		}

		StartCoroutine(TutorialWait());
	}

	void Init_PlatformSetting()
	{
		
		mibileUIs.SetActive(true);
		mibileUIs.SetActive(true);
	}

	IEnumerator TutorialWait()
	{
		yield return new WaitForSeconds(timer);

		// The lines below still run after deactivation, because this coroutine step has no further
		// yield before them.
		gameObject.SetActive(false);

		HomeScene homeScene = GameObject.Find("HomeScene").GetComponent<HomeScene>();
		homeScene.TutorialSwipe();
		nextTutorialElement.gameObject.SetActive(true);
	}
}
