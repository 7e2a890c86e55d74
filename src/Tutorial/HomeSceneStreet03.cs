using System.Collections;
using UnityEngine;

namespace Tutorial
{
	public class HomeSceneStreet03 : MonoBehaviour
	{
		[SerializeField]
		public BoxCollider disableEventCollider;

		[SerializeField]
		private GameObject fingerEff;

		[SerializeField]
		private GameObject nextTutorialElement;

		private void Start()
		{
			SoundMgr.Instance.myAudio.PlayOneShot(SoundMgr.Instance.popupSound);
			StartCoroutine(Progress_FingerDisable());
		}

		IEnumerator Progress_FingerDisable()
		{
			// If nothing is dragged within 10 s of scaled time, the step finishes on its own. If
			// Event_Release ends the step first, deactivation stops this coroutine before it
			// fires.
			yield return new WaitForSeconds(10);
			// 해당 메뉴로 끌어 보세요
			fingerEff.SetActive(false);

			// 일단 스와이프 키부터 킨다
			HomeScene.Instance.TutorialSwipe();

			// 종료처리
			StartCoroutine(TutorialWait());
		}

		IEnumerator TutorialWait()
		{
			// Waits one second before swapping to the next step.
			yield return new WaitForSeconds(1f);

			gameObject.SetActive(false);

			nextTutorialElement.gameObject.SetActive(true);
		}

        // 누른 다는 것은 뭔가를 했다는 것이므로.. 우선 손가락 모양은 사라진다
		public void Event_Press()
		{
			fingerEff.SetActive(false);
		}

		/// <summary>
		/// The collider is disabled so a second release cannot trigger another swipe.
		/// </summary>
		public void Event_Release()
		{
			// 끌어준다면 손가락 모양은 사라진다
			fingerEff.SetActive(false);

			// 그리고 다음으로 간다
			HomeScene.Instance.TutorialSwipe();

			// 비활성화 시키고
			disableEventCollider.enabled = false;

			// 종료처리
			StartCoroutine(TutorialWait());
		}
	}
}
