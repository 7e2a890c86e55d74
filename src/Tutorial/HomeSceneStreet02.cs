/*
 * A speech-only tutorial step that unlocks the home screen on start, sets its text, plays the
 * popup sound and reveals the skip control after 0.8 real seconds. Pressing it hides this step and
 * activates the next element without saving a tutorial version.
 */
using UnityEngine;
using System.Collections;

namespace Tutorial
{
	/// <summary>
	/// 아이스크림을 촬영하자
	/// 튜토리얼_Dr.Lee02_이 아이스크림 맛있을 거예요
	/// </summary>
	public class HomeSceneStreet02 : MonoBehaviour
	{
		[SerializeField]
		private UILabel mrLeeSpeechLabel;

		[SerializeField]
		private GameObject nextTutorialElement;

        [HeaderAttribute("튜토리얼 스킵 부분")]
        [SerializeField]
        private BoxCollider buttonCollider;

        [SerializeField]
        private GameObject skipObj;

        private void Start()
		{
			// Screen input is released here, 0.8 seconds before this step's own button becomes
			// active.
			HomeScene.Instance.ScreenLock = false;
			mrLeeSpeechLabel.TextKey = 60002355;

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
			gameObject.SetActive(false);
			nextTutorialElement.SetActive(true);
		}
	}
}
