/*
 * Shows the player's portrait, name, trophy badge, level and experience bar on the home screen,
 * and flags new mail and new achievements. Init_Portrait must run first, because it stores the
 * CharacterDB that Update polls every frame to show or hide the two notices. The experience bar's
 * fill comes from level-up table data and the character's total experience. Tapping the portrait
 * opens the profile popup only when the home scene allows it.
 */
using UnityEngine;

public class HomePortrait : MonoBehaviour
{
	[Header("캐릭터 정보")]
	[SerializeField]
	private UISprite characterSprite;

	[SerializeField]
	private UILabel characterName;

	[SerializeField]
	private UISprite playerBadge;

	[SerializeField]
	private UILabel lvLabel;

	[SerializeField]
	private UISlider expSlider;

	[Header("새로운 메일")]
	[SerializeField]
	private TweenScale mailTween;

	[SerializeField]
	private GameObject newMail;

	[Header("새로운 업적")]
	[SerializeField]
	private TweenScale achievementTween;

	[SerializeField]
	private GameObject newAchievement;

	[SerializeField]
	private ProfilePopup profilePopup;

	private CharacterDB curDBPack;

	public void Init_Portrait(CharacterDB characterDB)
	{
		// The level is read from ItemDB, while the label text comes from the passed CharacterDB.
		int level = ItemDB.Get_CharacterLv();
		curDBPack = characterDB;
		characterSprite.spriteName = GlobalDataManager.Get_PortraitString();
		characterName.TextKey = GlobalDataManager.Get_CharacterNameKey();

		Refresh_Badge();

		lvLabel.text = string.Format("Lv.{0}", curDBPack.Get_LevelString());
		// This is the only call to Progress_RefreshExp, so the bar moves one smoothing step per
		// Init_Portrait call.
		Progress_RefreshExp(level);
	}

	private void Update()
	{
		Progress_NewAchievement();
		Progress_NewMail();
	}

	private void Progress_NewMail()
	{
		mailTween.enabled = curDBPack.Check_NewMail();
		newMail.SetActive(curDBPack.Check_NewMail());
	}

	private void Progress_NewAchievement()
	{
		achievementTween.enabled = curDBPack.Check_NewAchievement();
		newAchievement.SetActive(curDBPack.Check_NewAchievement());
	}

	public void Init_ExpSlider(float value)
	{
		expSlider.value = value;
	}

	private void Progress_RefreshExp(int level)
	{
		// At level 50 or above, the bar is shown full and no table rows are looked up.
		if (level >= 50)
		{
			expSlider.value = 1f;
			return;
		}
		LevelUpInfoData prevLevelData = TableManager.GetInstance().Get_LevelUpInfoData(level);
		LevelUpInfoData curLevelData = TableManager.GetInstance().Get_LevelUpInfoData(level + 1);
		if (prevLevelData != null && curLevelData != null)
		{
			int curTotalExp = curDBPack.Get_TotalExp();
			// The fill is experience gained past this level's total over the cost of the next
			// level, e.g. 1300 total, 1000 at this level and 600 needed gives 300 / 600 = 0.5.
			int curLvExp = curTotalExp - prevLevelData.iTotalExp;
			float curExpPercent = (float)curLvExp / (float)curLevelData.iLevelUpExp;
			Progress_ExpSlide(curExpPercent);
		}
	}

	private void Progress_ExpSlide(float fCurExpPercent)
	{
		// A bar that is nearly full wraps to empty. Below the target, it eases toward the target;
		// above it, it eases toward full.
		if (expSlider.value > 0.999f)
		{
			expSlider.value = 0f;
		}
		if (expSlider.value != fCurExpPercent)
		{
			if (expSlider.value < fCurExpPercent)
			{
				expSlider.value = Mathf.Lerp(expSlider.value, fCurExpPercent, Time.deltaTime * 5f);
			}
			else if (fCurExpPercent < expSlider.value)
			{
				expSlider.value = Mathf.Lerp(expSlider.value, 1f, Time.deltaTime * 5f);
			}
		}
	}

	private void Refresh_Badge()
	{
		WorldGrandPrixBossData lastClearData = ItemDB.Get_CharacterDB().Get_LastBossClearData();
		// Used when the character has no boss clear data.
		string spriteName = "Icon_1_Disable";
		if (lastClearData != null)
		{
			spriteName = lastClearData.Get_TropyBadgeName();
		}
		playerBadge.spriteName = spriteName;
	}

	public void Button_PortraitPopup()
	{
		// Requires that all tutorials are finished, that a HomeScene instance exists and that the
		// screen is not locked.
		if (ItemDB.Check_TutorialFinished_All() && !(HomeScene.Instance == null) && !HomeScene.Instance.Check_ScreenLock())
		{
			HomeScene.Instance.Progress_ShowProfilePopup();
		}
	}
}
