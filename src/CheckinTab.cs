/*
 * Builds the 28-day check-in calendar from GameServer.playerInfo and GameServer.CheckinList,
 * ticking days already claimed and giving each CheckinButt its quantity label and tooltip key. On
 * enable, if the player may still check in, it immediately requests the current day's reward
 * through Collect. The server reply lands in OnCheckin, which credits currency locally, shows a
 * notice and re-runs OnEnable to refresh the grid. The static sprite and currency tables are also
 * read by DailyButt.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using ZallaDexLogin;

public class CheckinTab : MonoBehaviour {
		
	public static bool firstOpen = false;
	
	public static CheckinTab instance;
	public UILabel dayLabel;
	public static Dictionary<int,SpriteInfo> currencySpriteInfo = new Dictionary<int, SpriteInfo>()
	{
		{0,new SpriteInfo("Alto_Coin",35,37)},
		{1,new SpriteInfo("GodCoin",35,37)},
		{2,new SpriteInfo("Alto_Gem",46,37)},
		{3,new SpriteInfo("GG01",35,37)},
		{5,new SpriteInfo("GG01c",35,37)},
		{6,new SpriteInfo("EXP_Icon",35,37)}
	};
	
	
	public static Dictionary<string, SpriteInfo> itemSpriteInfo = new Dictionary<string, SpriteInfo>
	{
		{"CONSUM001C",new SpriteInfo("03", 110,110)},
		{"CONSUM001A",new SpriteInfo("01", 110,110)},
		{"CONSUM002A",new SpriteInfo("04", 110,100)},
		{"CONSUM002C",new SpriteInfo("06", 110,100)},
		{"CONSUM003C",new SpriteInfo("07", 115,90)},
		{"CONSUM003A",new SpriteInfo("09", 115,90)},
		{"CONSUM008C",new SpriteInfo("26", 80,90)},
		{"CONSUM009C",new SpriteInfo("27", 80,90)},
		{"CONSUM006A",new SpriteInfo("25", 38,90)},
		{"CONSUM006C",new SpriteInfo("23", 38,90)},
		{"CONSUM005C",new SpriteInfo("20", 38,90)},
		{"CONSUM005A",new SpriteInfo("22", 38,90)},
		{"CONSUM007C",new SpriteInfo("16", 38,90)},
		{"CONSUM004A",new SpriteInfo("19", 38,90)},
		{"CONSUM004C",new SpriteInfo("17", 38,90)},
	};

	public CheckinButt[] buttons = new CheckinButt[28];	
	
	int day;
	
	public static string[] currencyString = {"coin","credit","gem","tickC","tickR","tickG","xp"};
	
	void Awake()
	{		
		instance = this;
	}
	
	// Use this for initialization
	void OnEnable ()
	{
		// The current day is the streak length plus one if today is still claimable, capped at 28;
		// for example, checkinRow 5 with canCheckin true gives day 6.
		day = GameServer.playerInfo.checkinRow + (GameServer.playerInfo.canCheckin ? 1 : 0);
		
		if(day > 28)
			day = 28;
	

		
		// Every day before the current one is shown as claimed.
		for(int i=0;i<day-1;i++)
		{
			buttons[i].tick.enabled = true;
		}
		
		
		// When today was already claimed, the current day gets its tick too.
		if(GameServer.playerInfo.canCheckin == false)
			buttons[day-1].tick.enabled = true;
		
		for(int d=0;d<buttons.Length;d++)
		{

			
			// Amounts under 2 show no quantity; currency enum 0 uses the coin formatter, and all
			// other rewards use group separators, for example 1500 as x1,500.
			if(GameServer.CheckinList[d].amount < 2)
				buttons[d].qtyLabel.text = string.Empty;
			else if(GameServer.CheckinList[d].rewardType == 0 && GameServer.CheckinList[d].rewardEnum == 0)
				buttons[d].qtyLabel.text = 'x' + StringFunction.MjCoinString(GameServer.CheckinList[d].amount);
			else
				buttons[d].qtyLabel.text = 'x'+GameServer.CheckinList[d].amount.ToString("N0");
				
			// Currency rewards use their currencyString key as the tooltip; item rewards use the
			// item id.
			if(GameServer.CheckinList[d].rewardType == 0)
			{
				buttons[d].Setup(currencyString[GameServer.CheckinList[d].rewardEnum],d);
			}
			else
			{
				buttons[d].Setup(GameServer.CheckinList[d].item,d);
			}
			
		}
		
		
		if(GameServer.playerInfo.canCheckin)
			Collect(day-1);
		
	}
	
	void OnDisable()
	{
		UITooltip.Hide();
		// FinishCheckin is signalled only when the tab was opened with firstOpen set, and clearing
		// the flag makes later closes skip it.
		if(firstOpen)
			MjHUD.instance.FinishCheckin();
		firstOpen = false;
	}
	
	public void Collect(int _day)
	{
		if(GameServer.playerInfo.canCheckin == false)
			return;
		// Only the button for the current day can start a claim; presses on other days are
		// ignored.
		if(_day+1 != day)
			return;
		
		MasterAudio.PlaySoundAndForget("Click");
		Loading.Show();
		GameServer.checkIn(OnCheckin);
	}
	
	void OnCheckin(string error, string message)
	{
		Loading.Hide();
		if(error == null)
		{
			// The claimed reward is the current day's entry, read before OnEnable recomputes day.
			var r = GameServer.CheckinList[day-1];
			MasterAudio.PlaySoundAndForget("Get");
			if(r.rewardType == 0)
			{
				MjSave.earnCurrency((InGameCurrency)r.rewardEnum,r.amount);
				if (r.rewardEnum==0)
					TextEffect.Notice(TextLocalization.Language.text("earn")+' '+StringFunction.MjCoinString(r.amount)+' '+TextLocalization.Language.text(currencyString[r.rewardEnum]));
				else
					TextEffect.Notice(TextLocalization.Language.text("earn")+' '+r.amount.ToString("N0")+' '+TextLocalization.Language.text(currencyString[r.rewardEnum]));
			}
			else
			{
				TextEffect.Notice(TextLocalization.Language.text("earn")+" [0000D4]"+TextLocalization.Language.text(r.item));
			}
			// Re-running OnEnable redraws the ticks and labels from the updated server state.
			OnEnable();
		}
		else
			TextEffect.Notice(TextLocalization.Language.text(error));
	}

}
