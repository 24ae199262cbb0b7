/*
 * Shows one trophy row, whose reward, description, title art and collect button come from
 * TrophyPanel.Trophy at the given index. Collect sends a server query; on success, OnCollect marks
 * the trophy collected, credits currency rewards and updates the row in place without a new Setup.
 * It then notifies d_OnAllModify.
 */
using UnityEngine;
using System;
using ZallaDexLogin;

public class TrophyButt : MBehaviour {

	public CheckinButt rewardSprite;
	public UILabel desLabel;
	public UISprite Title;
	public UISprite collectButton;
	public UILabel collectLabel;
	public UI_FloatMessage m_FloatMessage;

	int idx;
	string trophyName;

	/// <summary>
	/// Invoked after a successful collect, with the server's error and message.
	/// </summary>
	public Action<string, string> d_OnAllModify;

	/// <summary>
	/// Indexed by the two digits after the trophy name's first character, so those digits must be
	/// 00 to 10.
	/// </summary>
	string[] TitleSprites = {
		"Txt_0", "Txt_1", "Txt_2", "Txt_3", "Txt_4", "Txt_5", "Txt_6", "Txt_7",
		"Txt_8", "Txt_9", "Txt_10"
	};

	string[] TitleSpritesEn = {
		"Txt_0_EN", "Txt_1_EN", "Txt_2_EN", "Txt_3_EN", "Txt_4_EN", "Txt_5_EN", "Txt_6_EN", "Txt_7_EN",
		"Txt_8_EN", "Txt_9_EN", "Txt_10_EN"
	};

	static string ON = "Alto_SystemBtn";
	static string OFF = "Alto_SystemBtn_Lock";

	public void Setup(int trophyIdx) {
		idx = trophyIdx;
		trophyName = TrophyPanel.Trophy[trophyIdx].TrophyName;
		desLabel.text = TextLocalization.Language.text(TrophyPanel.Trophy[trophyIdx].TrophyName);

		// A name whose second and third characters are "07" selects Txt_7 or Txt_7_EN.
		int titleIdx = int.Parse(TrophyPanel.Trophy[trophyIdx].TrophyName.Substring(1,2));
		if (SystemSettings.SettingData.instance.language == "en") {
			Title.spriteName = TitleSpritesEn[titleIdx];
		}
		else {
			Title.spriteName = TitleSprites[titleIdx];
		}
		// Amounts of 0 or 1 show no quantity; larger ones use group separators, e.g. 12,000.
		if (TrophyPanel.Trophy[trophyIdx].reward.amount < 2) {
			rewardSprite.qtyLabel.text = string.Empty;
		}
		else if (TrophyPanel.Trophy[trophyIdx].reward.rewardType == 0 && TrophyPanel.Trophy[trophyIdx].reward.rewardEnum == 0) {
			rewardSprite.qtyLabel.text = TrophyPanel.Trophy[trophyIdx].reward.amount.ToString("N0");
		}
		else {
			rewardSprite.qtyLabel.text = TrophyPanel.Trophy[trophyIdx].reward.amount.ToString("N0");
		}
		
		// rewardType 0 is a currency looked up by rewardEnum; any other type is an item looked up
		// by its item key.
		if (TrophyPanel.Trophy[trophyIdx].reward.rewardType == 0) {
			rewardSprite.itemSprite.SetSprite(
				CheckinTab.currencySpriteInfo[TrophyPanel.Trophy[trophyIdx].reward.rewardEnum]);
			rewardSprite.Setup(CheckinTab.currencyString[TrophyPanel.Trophy[trophyIdx].reward.rewardEnum], -1);
		}
		else {
			rewardSprite.itemSprite.SetSprite(
				CheckinTab.itemSpriteInfo[TrophyPanel.Trophy[trophyIdx].reward.item]);
			rewardSprite.Setup(TrophyPanel.Trophy[trophyIdx].reward.item, -1);
		}
		
		rewardSprite.tick.enabled = TrophyPanel.Trophy[trophyIdx].collected;
		// Collected locks the button, achieved enables it, and anything else shows progress in
		// parentheses with the button locked.
		if (TrophyPanel.Trophy[trophyIdx].collected) {
			collectLabel.text = TextLocalization.Language.text("collected");
			collectButton.spriteName = OFF;
			collectButton.collider.enabled = false;
		}
		else if (TrophyPanel.Trophy[trophyIdx].achieved) {
			collectLabel.text = TextLocalization.Language.text("collect");
			collectButton.spriteName = ON;
			collectButton.collider.enabled = true;
		}
		else {
			collectLabel.text = "("+TrophyPanel.Trophy[trophyIdx].progress+")";
			collectButton.spriteName = OFF;
			collectButton.collider.enabled = false;
		}
	}

	public void Collect() {
		// The load screen stays up until OnCollect hides it.
		LoadScreen.Show(0);
		GameServer.trophyQuery(trophyName, OnCollect);
	}

	void OnCollect(string error, string message) {
		LoadScreen.instance.Hide(0);
		// Cleared whether the query succeeds or not; on error nothing else changes and the button
		// stays usable.
		TrophyPanel.alerted = false;
		if (error == null) {
			TrophyPanel.Trophy[idx].collected = true;
			Reward reward = TrophyPanel.Trophy[idx].reward;

			if (reward.rewardType == 0) {
				// Energy rewards are not credited here, though the message is still shown.
				if ((InGameCurrency)reward.rewardEnum != InGameCurrency.energy) {
					MjSave.earnCurrency((InGameCurrency)reward.rewardEnum, reward.amount);
				}
				if (reward.rewardEnum == 0) {
					UI_FloatMessage.OpenUI(TextLocalization.Language.text("earn") + ' ' + reward.amount.ToString("N0") + ' ' + TextLocalization.Language.text(CheckinTab.currencyString[reward.rewardEnum]));
				}
				else {
					UI_FloatMessage.OpenUI(TextLocalization.Language.text("earn") + ' ' + reward.amount.ToString("N0") + ' ' + TextLocalization.Language.text(CheckinTab.currencyString[reward.rewardEnum]));
				}
			}
			else {
				// The bracketed hex is an NGUI colour tag applied to the item name.
				UI_FloatMessage.OpenUI(TextLocalization.Language.text("earn") + " [0000D4]" + TextLocalization.Language.text(reward.item));
			}

			// Matches the collected state that Setup would set, without a full re-setup.
			rewardSprite.tick.enabled = true;
			collectLabel.text = TextLocalization.Language.text("collected");
			collectButton.spriteName = OFF;
			collectButton.collider.enabled = false;
			OnAllModify(error, message);
		}
	}

	void OnAllModify(string error, string message) {
		if (d_OnAllModify != null) {
			d_OnAllModify(error, message);
		}
	}
}
