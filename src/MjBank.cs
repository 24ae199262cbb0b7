/*
 * Runs the bank panel for the building in GameServer.BuildList[0], which works on a 21600-second
 * cycle. OnEnable fills the level, ten coin sprites, current and next production and a countdown,
 * and Update refreshes the countdown until it ends. Upgrade and Collect go through server build
 * queries. A successful complete or collect reruns OnEnable to refresh the panel.
 */
using UnityEngine;
using ZallaDexLogin;
using System.Text;
using SimpleJSON;
using System.Linq;

public class MjBank : MonoBehaviour
{
	public UISprite[] coinSprites=new UISprite[10];
	public UILabel lvLabel;
	public UILabel des;
	public UILabel timerLabel;
	public GameObject upgradeButton;

	private ItemCost cost;
	private bool countingDown;

	void OnEnable()
	{
        Debug.Log("if build list is null?" + GameServer.BuildList.Length);
		lvLabel.text="Lv"+GameServer.BuildList[0].rank;
		// Seconds since cooldown, in 2160-second steps, light that many coin sprites: 21600
		// seconds fills all ten and 5000 seconds lights 2. The int cast applies before the
		// division.
		SetCoinSprite((int)(GameServer.ServerTime-GameServer.BuildList[0].cooldown).TotalSeconds/2160);

		StringBuilder sb = new StringBuilder();
		sb.Append(TextLocalization.Language.text("prodRate")).Append("\n");
		sb.Append(StringFunction.MjCoinString(productionAt(GameServer.BuildList[0].rank))).Append("\n");
        sb.Append(TextLocalization.Language.text("prodRateNext")).Append("\n");
		sb.Append(StringFunction.MjCoinString(productionAt(GameServer.BuildList[0].rank + 1)));
		des.text=sb.ToString();

		if (GameServer.BuildList[0].rank>199)
			upgradeButton.SetActive(false);

		// Remaining time is the 21600-second cycle minus the time since cooldown, and zero or less
		// means no countdown.
		double duration=21600-(GameServer.ServerTime-GameServer.BuildList[0].cooldown).TotalSeconds;
		if (duration <= 0)
		{
			timerLabel.text=string.Empty;
			countingDown=false;
		}
		else
		{
			timerLabel.text=TextLocalization.Language.timer((int)duration);
			countingDown=true;
		}
	}

	void Update()
	{
		if (!countingDown)
			return;

		// The label is refreshed only when frameCount is a multiple of 4, one frame in four.
		if (Time.frameCount % 4 > 0)
			return;

		double duration=21600-(GameServer.ServerTime-GameServer.BuildList[0].cooldown).TotalSeconds;
		if (duration <= 0)
		{
			timerLabel.text=string.Empty;
			countingDown=false;
		}
		else
			timerLabel.text=TextLocalization.Language.timer((int)duration);
	}

	public void SetCoinSprite(int i_num)
	{
		for (int i=0; i<coinSprites.Length; i++)
		{
			if (i < i_num)
				coinSprites[i].spriteName="PIC21104";
			else
				coinSprites[i].spriteName="PIC21103";
		}
	}

	/// <summary>
	/// Returns the index of the coinProd requirement entry for a rank, or -1 when none matches.
	/// </summary>
	private int GetBuildReqIndex(int rank)
	{
		for (int i = 0; i < GameServer.BuildReq["array"].Count; i++)
		{
			if (GameServer.BuildReq["array"][i]["type"] == "coinProd" && GameServer.BuildReq["array"][i]["rank"].AsInt == rank)
				return i;
		}
		
		return -1;
	}
	
	ItemCost Cost()
	{
		int idx=GetBuildReqIndex(GameServer.BuildList[0].rank + 1);
		return new ItemCost(GameServer.BuildReq["array"][idx]["currency"] == "gem" ? InGameCurrency.gem : InGameCurrency.coin,
			GameServer.BuildReq["array"][idx]["price"].AsInt);
	}
	
	/// <summary>
	/// Ranks below 2 produce a fixed 20. Higher ranks produce a tenth of that rank's price, so a
	/// price of 5000 gives 500.
	/// </summary>
	int productionAt(int rank)
	{
		if (rank < 2)
			return 20;
		
		int idx=GetBuildReqIndex(rank);
        return (GameServer.BuildReq["array"][idx]["price"].AsInt/10);
	}

	public void Upgrade()
	{
		// A pending upgrade is completed directly, with no confirmation or charge.
		if (GameServer.BuildList[0].upgrade > 0)
		{
			GameServer.buildQuery(new BuildQuery(BuildAction.complete, GameServer.BuildList[0].id, 0), onUpgradeComplete);
			return;
		}

		cost=Cost();
		ConfirmationWindow.Create(TextLocalization.Language.text("21202"),cost,OnUpgradeConfirm);
	}

	void OnUpgradeConfirm(bool confirm)
	{
		if (confirm == false)
			return;

		// The cost saved in Upgrade is checked again here, after confirmation.
		if (!MjSave.canAfford(cost))
		{
			TextEffect.Notice(TextLocalization.Language.text("cannotAfford"));
			return;
		}

		Loading.Show();
		GameServer.buildQuery(new BuildQuery(BuildAction.upgrade, GameServer.BuildList[0].id, GameServer.BuildList[0].type, 0), onUpgradeBought);
	}

	void onUpgradeBought(string error, string message)
	{	
		if (error != null)
		{
			Loading.Hide();
			return;
		}
        // Once the upgrade is accepted it is completed at once and the cost is deducted locally.
        // Loading stays up until onUpgradeComplete hides it.
        GameServer.buildQuery(new BuildQuery(BuildAction.complete, GameServer.BuildList[0].id, 0), onUpgradeComplete);
        MjSave.pay(cost);
	}

	void onUpgradeComplete(string error, string message)
	{
		Loading.Hide();
		if (error != null)
			return;

		OnEnable();
		TextEffect.Notice(TextLocalization.Language.text("21110")+ " Lv" + GameServer.BuildList[0].rank); //Bank lvl up
	}

	public void Collect()
	{
		Loading.Show();
		GameServer.buildQuery(new BuildQuery(BuildAction.collect, GameServer.BuildList[0].id, 0), onCollect);
	}
	
	void onCollect (string error, string message)
	{
		Loading.Hide();
		if (error != null)
			return;

		OnEnable();
		// The collected amount comes from the response's reward field and is added locally.
		JSONClass json=(JSONClass)JSONNode.Parse (message);
		int amount=json["reward"].AsInt;
		MjSave.earnCurrency(InGameCurrency.coin,amount);
		TextEffect.Notice(TextLocalization.Language.text("getCoin") + StringFunction.MjCoinString(amount));
		MjHUD.instance.UpdateLocalNotifications ();
	}
}
