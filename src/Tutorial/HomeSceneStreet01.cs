/*
 * Sets the speech text and keeps the skip button and its collider hidden for 0.8 unscaled seconds.
 * When pressed, it hides itself, activates nextTuto and saves tutorial version 3.
 */
using System.Collections;
using UnityEngine;

namespace Tutorial
{
    /// <summary>
    /// 아이스크림을 촬영하자
    /// 튜토리얼_Dr.Lee01_이 녀석 아주 끝내주는 연기자군그래
    /// </summary>
    public class HomeSceneStreet01 : MonoBehaviour
    {
        [SerializeField]
        private UILabel mrLeeSpeech;

        [SerializeField]
        private GameObject nextTuto;

        [HeaderAttribute("튜토리얼 스킵 부분")]
        [SerializeField]
        private BoxCollider buttonCollider;

        [SerializeField]
        private GameObject skipObj;

        private void Start()
        {
            mrLeeSpeech.TextKey = 60002354;

            buttonCollider.enabled = false;
            skipObj.SetActive(false);

            StartCoroutine(Progress_SkipActive());
        }

        IEnumerator Progress_SkipActive()
        {
            // This is an unscaled wait, so the skip control still appears if Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(0.8f);
            buttonCollider.enabled = true;
            skipObj.SetActive(true);
        }

        public void Button_NextTutorial()
        {
            gameObject.SetActive(false);
            nextTuto.SetActive(true);
            ItemDB.Set_TutorialVersion(3);
        }
    }
}
