/*
 * A tutorial step that, on start, hides the previous step, sets its speech text and shows the skip
 * control after 0.8 real seconds. Pressing the control hides this step and asks skillPopup to show
 * its tutorial arrow.
 */
using UnityEngine;
using System.Collections;

public class HomeSceneStreet07Skill : MonoBehaviour
{

	[SerializeField]
	private GameObject prevDisable;

	[SerializeField]
	private SkillPopup skillPopup;

	[SerializeField]
	private UILabel mspeech;


    [HeaderAttribute("튜토리얼 스킵 부분")]
    [SerializeField]
    private BoxCollider buttonCollider;

    [SerializeField]
    private GameObject skipObj;

    private void Start()
	{
		prevDisable.SetActive(false);
		mspeech.TextKey = 60002361;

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
		skillPopup.Progress_TutoArrow();
	}
}
