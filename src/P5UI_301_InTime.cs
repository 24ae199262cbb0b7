/*
 * Builds the special-play menu. OnEnable reads the localized stage description and the player's
 * saved coins and wins to choose a stage and its cost, then fills four entries. Clicking an entry
 * reads its key text to set game mode, god mode and stage values in MainHall, then starts the
 * game. For the match modes it also charges coins locally and reports the spend to the server.
 * StartGodMode2 is a separate entry point that checks and reports credit instead.
 */
using UnityEngine;

public class P5UI_301_InTime : MonoBehaviour {
	public InTimeItem[] m_ItemList ;
    public GameObject coinUp;
    public GameObject xpUP;
    /// <summary>
    /// Minimum wins for each stage, indexed by the stage number being tested in OnEnable.
    /// </summary>
    static int[] winRequired = new int[]{
		0,0,1,2,5,8,16,32,64,128,
		168,200,256,512,1028,2048,4198,9888,14088,20188,
		28888
	};
    /// <summary>
    /// Localized fields split on '|': [0] the title, [1] a difficulty number, [2] and [3] turn on
    /// the XP and coin boost icons when non-empty, and [4] is passed to the first entry.
    /// </summary>
    string[] stageInfo;
    int estage;

	void OnEnable(){
        stageInfo = TextLocalization.Language.text("estage").Split('|');
        // Fewer than five fields would break the indexing below, so a built-in default is used
        // instead.
        if (stageInfo.Length < 5) stageInfo = new string[]{ "特別關卡", "19", string.Empty, string.Empty, string.Empty };
        stageInfo[0] = TextLocalization.Language.text("specialstg");

        // The stage climbs while both the coin and the win requirement of the next step pass,
        // stopping at the first failure or at 18. For example, if coins cover PointValue(1)*50 and
        // PointValue(2)*50 but not PointValue(3)*50, and winRequired[0] and [1] are both 0, stage
        // ends at 2 and cost is PointValue(2).
        int stage = 0;
        for (; stage < 18; stage++)
            if (MjSave.instance.coin >= MjConfig.PointValue(stage + 1) * 50 &&
                MjSave.instance.win >= winRequired[stage])
                continue;
            else break;
        int cost = MjConfig.PointValue(stage);
        estage = stage;
        // The same climb on coins alone, capped at 38, sets the level for the other three entries.
        int coinStage = 0;
        for (; coinStage < 38; coinStage++)
            if (MjSave.instance.coin >= MjConfig.PointValue(coinStage + 1) * 50)
                continue;
            else break;

        // The displayed coin requirement is cost * 50, the same multiplier the loop tests.
        m_ItemList[0].Setup( stageInfo[4] ,stageInfo[0], null ,  cost , cost*3 , TextLocalization.Language.text("entercondition") , (cost*50).MjCoinString() + TextLocalization.Language.text("coin"), "estage" , stage );
        // cost is reused here, so entries 1-3 are priced from coinStage.
        cost = MjConfig.PointValue(coinStage);
        m_ItemList[1].Setup( string.Empty , TextLocalization.Language.text("godMode"), null ,  cost , cost*3 , string.Empty , TextLocalization.Language.text("adsFree"),"estage5" , coinStage );
        m_ItemList[2].Setup( string.Empty , TextLocalization.Language.text("singleMatch"), null ,  cost , cost*3 , string.Empty , string.Empty,"singleMatch" , coinStage );
        m_ItemList[3].Setup( string.Empty , TextLocalization.Language.text("fourMatch"), null ,  cost , cost*3 , string.Empty , string.Empty,"fourMatch" , coinStage );
        coinUp.SetActive(stageInfo[3] != string.Empty);
        xpUP.SetActive(stageInfo[2] != string.Empty);
	}


	void Start(){
		for( int i = 0 ; i < m_ItemList.Length ; i++ ){
			UIEventListener.Get( m_ItemList[i].gameObject ).onClick = OnItemClick ;
		}
	}

    public void StartGodMode2()
    {
        // 60 credits is both the amount checked here and the amount reported after the game
        // starts.
        if (MjSave.instance.credit < 60)
        {
            TextEffect.Notice(TextLocalization.Language.text("cannotAffordCredit"));
            return;
        }
		MainHall.godMode = 2 ;
		MjGameControl.GameMode = GameMode.SinglePlayer;
        MainHall.extraStage = 19;
        MainHall.eStageDiff = 19;
        MainHall.xUp = string.Empty;
        MainHall.cUp = string.Empty;
		OpenPanelButton.Open( null ) ;
		MjHUD.instance.SetActive( false ); 
		MjGameControl.instance.StartGame() ;

        ZallaDexLogin.GameServer.statsQuery(new ZallaDexLogin.StatsQuery(ZallaDexLogin.StatsAction.spend, "credit", 60), ZallaDexLogin.GameServer.EmptyCallback);
    }
	
	void OnItemClick( GameObject i_Go ){
		InTimeItem item = i_Go.GetComponent<InTimeItem>() ;
		if( item.GetKeyText() == "estage" ){
			MainHall.godMode = 0 ;
			MjGameControl.GameMode = GameMode.SinglePlayer;
            estage = item.stage;
            int eStageDiff = 0;
            // TryParse leaves 0 when stageInfo[1] is not a number.
            int.TryParse(stageInfo[1], out eStageDiff);
            MainHall.extraStage = estage;
            MainHall.eStageDiff = eStageDiff;
            MainHall.xUp = stageInfo[2];
            MainHall.cUp = stageInfo[3];
			OpenPanelButton.Open( null ) ;
			MjHUD.instance.SetActive( false ); 
			MjGameControl.instance.StartGame() ;
		} else
		if( item.GetKeyText() == "estage5" ){
            MjGameControl.GameMode = GameMode.SinglePlayer;
			MainHall.godMode = 1 ;
            estage = item.stage;
            MainHall.extraStage = estage;
            MainHall.eStageDiff = 19;
            MainHall.xUp = stageInfo[2];
            MainHall.cUp = stageInfo[3];
			OpenPanelButton.Open( null ) ;
			MjHUD.instance.SetActive( false ); 
			MjGameControl.instance.StartGame() ;
		} else if( item.GetKeyText() == "singleMatch" ){
			MjGameControl.GameMode = GameMode.SingleMatch;
			MainHall.godMode = 0 ;
            estage = item.stage;
            MainHall.extraStage = estage;
            MainHall.eStageDiff = 19;
            MainHall.xUp = stageInfo[2];
            MainHall.cUp = stageInfo[3];
			OpenPanelButton.Open( null ) ;
			MjHUD.instance.SetActive( false ); 
			MjGameControl.instance.StartGame() ;
            // Match modes charge three times the stage's point value after the game has started;
            // the server callback does nothing with its result.
            ItemCost cost = new ItemCost(InGameCurrency.coin, MjConfig.PointValue(estage) * 3);
            MjSave.pay(cost);
            ZallaDexLogin.GameServer.statsQuery(new ZallaDexLogin.StatsQuery(ZallaDexLogin.StatsAction.spend, "coin", cost.amount), onCoinSpent);
		} else if( item.GetKeyText() == "fourMatch" ){
			MjGameControl.GameMode = GameMode.FourMatch;
			MainHall.godMode = 0 ;
            estage = item.stage;
            MainHall.extraStage = estage;
            MainHall.eStageDiff = 19;
            MainHall.xUp = stageInfo[2];
            MainHall.cUp = stageInfo[3];
			OpenPanelButton.Open( null ) ;
			MjHUD.instance.SetActive( false ); 
			MjGameControl.instance.StartGame() ;
            ItemCost cost = new ItemCost(InGameCurrency.coin, MjConfig.PointValue(estage) * 3);
            MjSave.pay(cost);
            ZallaDexLogin.GameServer.statsQuery(new ZallaDexLogin.StatsQuery(ZallaDexLogin.StatsAction.spend, "coin", cost.amount), onCoinSpent);
		}
	}

    void onCoinSpent(string error, string message) { }
}
