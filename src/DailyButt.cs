/*
 * Fills one row of the daily mission list. Setup reads DailyPanel.Trophy at an index and fills the
 * title sprite, description, reward icon and quantity. It also sets a collect button whose state
 * follows the collected, achieved or in-progress flags. Collect sends the mission name to
 * GameServer.dailyQuery behind a text-only load screen. On success, OnCollect marks the entry
 * collected, credits currency locally, shows a floating message, locks the button and forwards the
 * result to d_OnAllModify. The reward widget is a CheckinButt set up with id -1, so pressing it
 * only shows a tooltip.
 */
using System;
using ZallaDexLogin;
using TextLocalization;
using UnityEngine;

public class DailyButt : MBehaviour
{
	private int idx;
	public CheckinButt rewardSprite;
	public UILabel desLabel;
	public UISprite Title;
	public UISprite collectButton;
	public UILabel collectLabel;
	public UI_FloatMessage m_FloatMessage;
	private string[] TitleSprites = new string[]
                        {
                          "Txt_0",
                          "Txt_1",
                          "Txt_2",
                          "Txt_3",
                          "Txt_4",
                          "Txt_5",
                          "Txt_6",
                          "Txt_7",
                          "Txt_8",
                          "Txt_9",
                          "Txt_10"
                        };
	private string[] TitleSpritesEn = new string[]
{
	"Txt_0_EN",
	"Txt_1_EN",
	"Txt_2_EN",
	"Txt_3_EN",
	"Txt_4_EN",
	"Txt_5_EN",
	"Txt_6_EN",
	"Txt_7_EN",
	"Txt_8_EN",
	"Txt_9_EN",
	"Txt_10_EN"
};

	private static string ON = "Alto_SystemBtn";
	private static string OFF = "Alto_SystemBtn_Lock";

	private string trophyName;

	public void Setup(int trophyIdx)
	{
		this.idx = trophyIdx;
		this.trophyName = DailyPanel.Trophy[trophyIdx].TrophyName;
		this.desLabel.text = TextLocalization.Language.text(DailyPanel.Trophy[trophyIdx].TrophyName);
		// Characters 1 and 2 of the mission name give the title index, so a name starting "D03"
		// selects Txt_3; the index must fall within 0 to 10.
		int titleIdx = int.Parse(DailyPanel.Trophy[trophyIdx].TrophyName.Substring(1, 2));
		// The "en" language code uses the _EN sprite set; any other code uses the plain set.
		if (SystemSettings.SettingData.instance.language == "en")
		{
			this.Title.spriteName = this.TitleSpritesEn[titleIdx];
		}
		else
		{
			this.Title.spriteName = this.TitleSprites[titleIdx];
		}
		// Amounts under 2 show nothing; both remaining branches format with group separators.
		if (DailyPanel.Trophy[trophyIdx].reward.amount < 2)
		{
			this.rewardSprite.qtyLabel.text = string.Empty;
		}
		else if (DailyPanel.Trophy[trophyIdx].reward.rewardType == 0 && DailyPanel.Trophy[trophyIdx].reward.rewardEnum == 0)
		{
			this.rewardSprite.qtyLabel.text = DailyPanel.Trophy[trophyIdx].reward.amount.ToString("N0");
		}
		else
		{
			this.rewardSprite.qtyLabel.text = DailyPanel.Trophy[trophyIdx].reward.amount.ToString("N0");
		}
		// Currency rewards look up their icon and tooltip key by enum and item rewards by item id,
		// so an item missing from itemSpriteInfo throws KeyNotFoundException.
		if (DailyPanel.Trophy[trophyIdx].reward.rewardType == 0)
		{
			NguiUtil.SetSprite(this.rewardSprite.itemSprite, CheckinTab.currencySpriteInfo[DailyPanel.Trophy[trophyIdx].reward.rewardEnum]);
			this.rewardSprite.Setup(CheckinTab.currencyString[DailyPanel.Trophy[trophyIdx].reward.rewardEnum], -1);
		}
		else
		{
			NguiUtil.SetSprite(this.rewardSprite.itemSprite, CheckinTab.itemSpriteInfo[DailyPanel.Trophy[trophyIdx].reward.item]);
			this.rewardSprite.Setup(DailyPanel.Trophy[trophyIdx].reward.item, -1);
		}
		this.rewardSprite.tick.enabled = DailyPanel.Trophy[trophyIdx].collected;
		// Collected and unachieved rows disable the button collider so it cannot be pressed;
		// unachieved rows show their progress text in parentheses.
		if (DailyPanel.Trophy[trophyIdx].collected)
		{
			this.collectLabel.text = Language.text("collected");
			this.collectButton.spriteName = DailyButt.OFF;
			this.collectButton.collider.enabled = false;
		}
		else if (DailyPanel.Trophy[trophyIdx].achieved)
		{
			this.collectLabel.text = Language.text("collect");
			this.collectButton.spriteName = DailyButt.ON;
			this.collectButton.collider.enabled = true;
		}
		else
		{
			this.collectLabel.text = "(" + DailyPanel.Trophy[trophyIdx].progress + ")";
			this.collectButton.spriteName = DailyButt.OFF;
			this.collectButton.collider.enabled = false;
		}
	}

	public void Collect()
	{
		LoadScreen.Show(LoadScreenType.TextOnly);
		GameServer.dailyQuery(this.trophyName, OnCollect);
	}

	private void OnCollect(string error, string message)
	{
		LoadScreen.instance.Hide(LoadScreenType.TextOnly);
		// The alert flag is cleared whatever the outcome; on error only the load screen is hidden
		// and the row is left unchanged.
		DailyPanel.alerted = false;
		if (error == null)
		{
			DailyPanel.Trophy[this.idx].collected = true;
			var r = DailyPanel.Trophy[idx].reward;
			if(r.rewardType == 0)
			{
				// Enum 6, the "xp" key in currencyString, is announced but not passed to
				// earnCurrency.
				if(r.rewardEnum != 6)
				{
					MjSave.earnCurrency((InGameCurrency)r.rewardEnum,r.amount);
				}
				if (r.rewardEnum==0)
					UI_FloatMessage.OpenUI(TextLocalization.Language.text("earn")+' '+r.amount.ToString("N0")+' '+TextLocalization.Language.text(CheckinTab.currencyString[r.rewardEnum]));
				else
					UI_FloatMessage.OpenUI(TextLocalization.Language.text("earn")+' '+r.amount.ToString("N0")+' '+TextLocalization.Language.text(CheckinTab.currencyString[r.rewardEnum]));
			}
			else
			{
				UI_FloatMessage.OpenUI(TextLocalization.Language.text("earn")+" [0000D4]"+TextLocalization.Language.text(r.item));
			}
			// The row is updated in place rather than by calling Setup again.
			this.rewardSprite.tick.enabled = true;
			this.collectLabel.text = Language.text("collected");
			this.collectButton.spriteName = DailyButt.OFF;
			this.collectButton.collider.enabled = false;
			this.OnAllModify(error, message);
		}
	}

	/// <summary>
	/// Optional listener called after a successful collect; while it is null, nothing is notified.
	/// </summary>
	public Action<string, string> d_OnAllModify;

	private void OnAllModify(string error, string message)
	{
		if (this.d_OnAllModify != null)
		{
			this.d_OnAllModify(error, message);
		}
	}
}
