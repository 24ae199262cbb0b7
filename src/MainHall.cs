/*
 * Fills the main hall's three stage buttons and starts a single-player game when one is clicked.
 * OnEnable finds the highest stage the player qualifies for by coin and win count, shows it with
 * its neighbours, and marks each one playable or shows its requirement. Clicks reach OnItemClick,
 * which sets the shared static stage fields, starts the game, charges the entry fee and reports
 * stats and XP.
 */
using UnityEngine;
using ZallaDexLogin;

public class MainHall : MBehaviour
{
	public static int activeStage;
	public static int extraStage;
	public static int eStageDiff;
	public static string cUp;
	public static string xUp;
	public GameObject coinUp;
    public GameObject xpUP;
    public MainHallButton[] m_ItemList;
    public static int godMode = 0;
    
    private static int[] winRequired = new int[] { 0, 1, 2, 5, 8, 16, 32, 64, 128, 168,200, 256, 512, 1028, 2048, 4198, 9888, 14088, 20188, 28888 };
	void Start()
	{
		for (int i=0; i<m_ItemList.Length; i++)
			m_ItemList[i].d_OnItemClick=OnItemClick;
	}

	void OnEnable()
	{
		int baseItem=0;
		// Each check needs coin of 50 times the next stage's point value and winRequired at this
		// index. Example: if the checks pass for 0, 1 and 2 and fail at 3, baseItem stops at 3, is
		// stepped back to 2, and the buttons show stages 2, 3 and 4.
		for (; baseItem<18; baseItem++)
			if (!(MjSave.instance.coin >= MjConfig.PointValue(baseItem+1)*50 && MjSave.instance.win >= winRequired[baseItem]))
				break;

		if (baseItem > 0)
			baseItem--;

		for (int i=0; i<3; i++)
		{
			int pointValue=MjConfig.PointValue(baseItem+i);
            // Stage 0 skips the win check and only needs 3 coin.
            if (baseItem + i == 0)
            {
                m_ItemList[i].Setup(pointValue, pointValue * 3, null, null, baseItem + i, null, MjSave.instance.coin >= 3);
            }
            else if (MjSave.instance.coin >= pointValue * 50 && MjSave.instance.win >= winRequired[baseItem + i])
			    m_ItemList[i].Setup(pointValue, pointValue*3, null,null, baseItem+i, null, true);
	        else
				m_ItemList[i].Setup(pointValue,pointValue*3, MjSave.instance.win.ToString("N0") + '/' + winRequired[baseItem + i].ToString("N0"), StringFunction.MjCoinString(pointValue * 50), baseItem + i, null, false);
        }
        
		coinUp.SetActive(MjSave.instance.coinUp != null);
        xpUP.SetActive(MjSave.instance.xpUp != null);
    }

	void OnItemClick(int i_key)
	{
	    activeStage = i_key;
	    extraStage = -1;
        eStageDiff = -1;
        godMode = 0;

		MjGameControl.GameMode = GameMode.SinglePlayer;
		OpenPanelButton.Open(null);
		MjHUD.instance.SetActive(false);
		MjGameControl.instance.StartGame();
		
		// The fee is three times the stage's point value, the same figure passed as the button's
		// second value.
		ItemCost cost=new ItemCost(InGameCurrency.coin, MjConfig.PointValue(activeStage)*3);
		MjSave.pay(cost);
		GameServer.statsQuery(new StatsQuery(StatsAction.spend,"coin",(int)cost.amount), GameServer.EmptyCallback);

        GameServer.statsQuery(new StatsQuery(StatsAction.earn,"topCoin",1500), GameServer.EmptyCallback);
		GameServer.statsQuery(new StatsQuery(StatsAction.set,"topCoin",1500), GameServer.EmptyCallback);
		GameServer.addXP(400, OnXP);
    }

	/// <summary>
	/// Player level and xp are reread from server stats once the call succeeds.
	/// </summary>
	void OnXP(string error, string message)
	{
		if (error == null)
		{
			MjSave.instance.level = GameServer.playerStats["playerLvl"].AsInt;
			MjSave.instance.xp = GameServer.playerStats["xp"].AsInt;
		}
	}
}
