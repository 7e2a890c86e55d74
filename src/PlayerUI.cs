/*
 * Sends a panel's button presses to its rider's RunnerControll, reached through the PlayerRaceData
 * passed to SetPlayer, and shows the race values pushed to it: speed, timer text, rank, skill
 * input and result views. SetPlayer must run before any button handler, because each handler
 * dereferences playerData. Check_OwnerGoalIn is the only member here that tolerates a missing
 * player.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One rider's panel: its control buttons, speed, clock, rank, skill input and result views.
/// </summary>
public class PlayerUI : MonoBehaviour
{
    public int id;

    [SerializeField] private UILabel speedLabel;
    [SerializeField] private UILabel timerLabel;
    [SerializeField] private RacingRankUI racingRankUI;
    [SerializeField] private GameObject raceRankObj;
    [SerializeField] private GameObject slalomObj;
    [SerializeField] private GameObject highSpeedEffect;
    [SerializeField] private GameObject passiveItemNotice;
    [SerializeField] private GameObject skillInputObj;
    [SerializeField] private ResultUI resultUI;
    [SerializeField] private GameObject popupResult;

    private PlayerRaceData playerData;
    /// <summary>
    /// CreatSkillInputUI fills this list; ShowSkillInput(false) clears it, so each opening of the
    /// input starts empty.
    /// </summary>
    private List<int> skillInputKeys = new List<int>();

    public ResultUI Get_ResultUI
    {
        get { return resultUI; }
    }

    public RacingRankUI Get_RacingRank
    {
        get { return racingRankUI; }
    }

    public void SetPlayer(PlayerRaceData data)
    {
        playerData = data;
    }

    #region Buttons

    public void LeftBtnPress()
    {
        // Turning uses -1 for left and +1 for right. Releasing either button sends 0, which stops
        // the turn.
        playerData.GetRunner.RunnerTurn(-1f);
    }

    public void LeftBtnRelease()
    {
        playerData.GetRunner.RunnerTurn(0f);
    }

    public void RightBtnPress()
    {
        playerData.GetRunner.RunnerTurn(1f);
    }

    public void RightBtnRelease()
    {
        playerData.GetRunner.RunnerTurn(0f);
    }

    public void BrakeBtnPress()
    {
        // The brake runs at full strength (1) while the button is held, and at 0 once it is
        // released.
        playerData.GetRunner.RunnerBreake(1f);
    }

    public void BrakeBtnRelease()
    {
        playerData.GetRunner.RunnerBreake(0f);
    }

    public void BoostBtnPress()
    {
        playerData.GetRunner.BoostUP();
    }

    public void JumpBtnPress()
    {
        playerData.GetRunner.RunnerJump();
    }

    public void JumpBtnRelease()
    {
    }

    #endregion

    public void UpdateSpeedLabel(int speed)
    {
        speedLabel.text = speed.ToString();
    }

    public void SetTimer(string timerText)
    {
        timerLabel.text = timerText;
    }

    /// <summary>
    /// True once this panel's rider has a finishing place.
    /// </summary>
    public bool Check_OwnerGoalIn()
    {
        // A null player, or a ResultRank of NONE, counts as not finished yet.
        return playerData != null && playerData.Get_ResultRank() != ResultRank.NONE;
    }

    public void Progress_UsePassiveItem()
    {
        passiveItemNotice.SetActive(true);
    }

    public void Progress_PassiveNotShow()
    {
        passiveItemNotice.SetActive(false);
    }

    public void Progress_ShowRaceResult()
    {
        // The popup is hidden first, so the full result view takes its place instead of showing on
        // top of it.
        popupResult.SetActive(false);
        resultUI.gameObject.SetActive(true);
    }

    public void ShowPopUpResult()
    {
        popupResult.SetActive(true);
    }

    public void ShowSkillInput(bool active)
    {
        skillInputObj.SetActive(active);
        if (!active)
        {
            skillInputKeys.Clear();
        }
    }

    public void CreatSkillInputUI(int key)
    {
        skillInputKeys.Add(key);
    }

    public void SetActiveRaceRank(bool active)
    {
        raceRankObj.SetActive(active);
    }

    public void SetSlalomUI()
    {
        slalomObj.SetActive(true);
    }

    public void BoosterEffectActive(bool active)
    {
        highSpeedEffect.SetActive(active);
    }

    /// <summary>
    /// Every panel starts showing the last place, the number of riders.
    /// </summary>
    public void InitRankUI(int rank)
    {
        racingRankUI.Refresh_RankInfo(rank);
    }
}
