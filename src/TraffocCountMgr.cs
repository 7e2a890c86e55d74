using System.Collections;
using UnityEngine;

/// <summary>
/// The traffic-light countdown before a race: it counts down a second a step, then lets the race go.
/// </summary>
public class TraffocCountMgr : MonoBehaviour
{
    [SerializeField]
    private UILabel countLabel;
    [SerializeField]
    private int countFrom = 3;

    public void Progress_CountDownStart()
    {
        StartCoroutine(Progress_CountDown());
    }

    IEnumerator Progress_CountDown()
    {
        for (int count = countFrom; count > 0; count--)
        {
            countLabel.text = count.ToString();
            SoundMgr.Instance.PlayOneShot(SoundMgr.Instance.countDownConting);
            yield return new WaitForSeconds(1f);
        }

        countLabel.text = "GO";
        SoundMgr.Instance.PlayOneShot(SoundMgr.Instance.countDownGo);
        PlayUIManager.Instance.EndTrafficGameGo();
        gameObject.SetActive(false);
    }
}
