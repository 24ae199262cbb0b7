/*
 * Shows leaderboard pages fetched from the game server. A board (which score is ranked) and a list
 * type (world, friends, or the full board) decide which server data ResetDataList parses into
 * RankData rows. SetPanel changes the selection. A board change needs a server fetch that finishes
 * in OnBoardLoaded, while a list-type change rebuilds at once from data already loaded.
 * ResetItemList fills a fixed set of row widgets from a window starting at m_Start, and Update
 * recycles those rows as the panel scrolls. The board-to-key mapping is written out separately in
 * SetPlayerCompareValue, SetPlayerRank, SetPanel and ResetDataList, so a new board must be added
 * to each.
 */
using UnityEngine;

public class P5UI_220_Rank : MonoBehaviour , IRadioSwitch {
	public UIWidget myButton;
	public enum RankType1 {World , Friend , MyRank , Dump } ;
	public enum RankType2 {Gold , Level , Point , Weekly , LastWeek , WWin , WGame} ;
	public RankType1 m_NowRankType1 ;
	public RankType2 m_NowRankType2 ;
	/// <summary>
	/// Selection in effect before a board fetch began; OnBoardLoaded restores it if the fetch
	/// fails.
	/// </summary>
	RankType1 m_LoadedRankType1 ;
	RankType2 m_LoadedRankType2 ;
	public RankItem[] m_ItemList ;
	public UIPanel m_ScrollPanel ;
	/// <summary>
	/// Index in m_DataList of the entry shown in the first row widget.
	/// </summary>
	public int m_Start ;
	RankData[] m_DataList ;
	public UILabel m_CompareTitle ;
	public UILabel m_CompareValue ;
	public UILabel m_RankValue ;
	public UILabel m_RankTime ;
	
	/// <summary>
	/// Enlarges and raises the tab button while this panel is active; OnDisable reverses both, so
	/// the depth changes must stay paired.
	/// </summary>
	void OnEnable(){
		NguiUtil.TweenSize( myButton , 1.25f , 8 , true ) ;
        myButton.depth++;
	}
	
	void OnDisable(){
		NguiUtil.TweenSize( myButton , 1 , 8 , true ) ;
        myButton.depth--;
	}
	
	void Start(){
        Loading.Show();
        // Only the coin board is requested first, which matches the Gold default that OnInit sets.
        ZallaDexLogin.GameServer.retreiveLeaderboard("coin", OnInit);
	}
    void OnInit(string error, string message)
    {
        Loading.Hide();
        // On failure the panel stays unpopulated and the selection fields keep their previous
        // values.
        if (error != null)
        {
            return;
        }
        
		m_NowRankType1 = RankType1.World ;
		m_NowRankType2 = RankType2.Gold ;
		ResetDataList() ;
		m_Start = 0 ;
		ResetItemList() ;
		// Position and clip offset are reset together so the first row lines up with m_Start = 0.
		m_ScrollPanel.transform.localPosition = new Vector3( 0 , 0 , 0 )  ;
		m_ScrollPanel.clipOffset = new Vector2( 0 , 0 )  ;
		
		SetPlayerCompareValue() ;
		SetPlayerRank() ;
	}
	
	/// <summary>
	/// Picks the title key and the player's own score for the current board; Gold is formatted
	/// through MjCoinString, while the other boards print the raw number.
	/// </summary>
	public void SetPlayerCompareValue(){
		if( m_NowRankType2 == RankType2.Gold ){
			m_CompareTitle.GetComponent<TextLocalization.LocalizedLabel>().changeText("22002") ;
            m_CompareValue.text = ZallaDexLogin.GameServer.readMyLongScore("coin").MjCoinString();
        }else if( m_NowRankType2 == RankType2.Level ){
			m_CompareTitle.GetComponent<TextLocalization.LocalizedLabel>().changeText("22003") ;
            m_CompareValue.text = ZallaDexLogin.GameServer.readMyLongScore("playerLvl").ToString();
        }else if( m_NowRankType2 == RankType2.Point ){
			m_CompareTitle.GetComponent<TextLocalization.LocalizedLabel>().changeText("score") ;
            m_CompareValue.text = ZallaDexLogin.GameServer.readMyLongScore("cheatScore").ToString();
        }else if( m_NowRankType2 == RankType2.Weekly ){
			m_CompareTitle.GetComponent<TextLocalization.LocalizedLabel>().changeText("score") ;
            m_CompareValue.text = ZallaDexLogin.GameServer.readMyLongScore("todayScore").ToString();
        }else if( m_NowRankType2 == RankType2.LastWeek ){
			m_CompareTitle.GetComponent<TextLocalization.LocalizedLabel>().changeText("score") ;
            m_CompareValue.text = ZallaDexLogin.GameServer.readMyLongScore("lastScore").ToString();
        }else if( m_NowRankType2 == RankType2.WWin ){
			m_CompareTitle.GetComponent<TextLocalization.LocalizedLabel>().changeText("score") ;
            m_CompareValue.text = ZallaDexLogin.GameServer.readMyLongScore("wwin").ToString();
        }else if( m_NowRankType2 == RankType2.WGame ){
			m_CompareTitle.GetComponent<TextLocalization.LocalizedLabel>().changeText("score") ;
            m_CompareValue.text = ZallaDexLogin.GameServer.readMyLongScore("wgame").ToString();
        }
	}
	
	/// <summary>
	/// The player's own rank on the current board, using the same board keys as
	/// SetPlayerCompareValue.
	/// </summary>
	public void SetPlayerRank(){
		if( m_NowRankType2 == RankType2.Gold ){
            m_RankValue.text = ZallaDexLogin.GameServer.readMyRank("coin").ToString();
        }else if( m_NowRankType2 == RankType2.Level ){
            m_RankValue.text = ZallaDexLogin.GameServer.readMyRank("playerLvl").ToString();
        }else if( m_NowRankType2 == RankType2.Point ){
            m_RankValue.text = ZallaDexLogin.GameServer.readMyRank("cheatScore").ToString();
        }else if( m_NowRankType2 == RankType2.Weekly ){
            m_RankValue.text = ZallaDexLogin.GameServer.readMyRank("todayScore").ToString();
        }else if( m_NowRankType2 == RankType2.LastWeek ){
            m_RankValue.text = ZallaDexLogin.GameServer.readMyRank("lastScore").ToString();
        }else if( m_NowRankType2 == RankType2.WWin ){
            m_RankValue.text = ZallaDexLogin.GameServer.readMyRank("wwin").ToString();
        }else if( m_NowRankType2 == RankType2.WGame ){
            m_RankValue.text = ZallaDexLogin.GameServer.readMyRank("wgame").ToString();
        }
	}
	
	public void SetRankTime( string i_time ){
		m_RankTime.text = i_time ;
	}
	
	/// <summary>
	/// Example: with 10 row widgets, 25 entries and m_Start 20, rows 0-4 show entries 20-24 and
	/// rows 5-9 are disabled.
	/// </summary>
	void ResetItemList(){
		for( int i = 0 ; i < m_ItemList.Length ; i++ ){
			int idx = m_Start + i ;
			if( idx < m_DataList.Length ){
				RankData data = m_DataList[idx] ;
				m_ItemList[i].Setup( data.Rank , data.fbid, data.PlayerName , data.TitleID , data.CompareValue );
			}else{
				m_ItemList[i].Disable() ;
			}
		}
	}
	
	/// <summary>
	/// The thresholds work out to 200 and 110. Each flip shifts the data window by one entry and
	/// moves the panel back by 60, while the clip offset moves the other way, so the content stays
	/// in place and the panel returns toward the middle band.
	/// </summary>
	void Update(){
		if( m_ScrollPanel.transform.localPosition.y > 310 - 110 ){
			flipDown() ;
		}else if( m_ScrollPanel.transform.localPosition.y < 50 + 60 ){
			if( m_Start > 0 ){
				flipUp() ;
			}
		}
	}
	
	void flipDown(){
		// The hard-coded 10 caps m_Start at Length - 10. With 25 entries the last window starts at
		// 15: 14 + 10 < 25 passes, but 15 + 10 < 25 does not.
		if( m_Start + 10 < m_DataList.Length ){
			m_Start++ ;
			ResetItemList() ;
			m_ScrollPanel.transform.localPosition -= new Vector3( 0 , 60 , 0 ) ;
			m_ScrollPanel.clipOffset += new Vector2( 0 , 60 ) ;
		}
	}
	
	/// <summary>
	/// Has no lower bound of its own; Update only calls it while m_Start is above zero.
	/// </summary>
	void flipUp(){
		m_Start-- ;
		ResetItemList() ;
		m_ScrollPanel.transform.localPosition += new Vector3( 0 , 60 , 0 ) ;
		m_ScrollPanel.clipOffset -= new Vector2( 0 , 60 ) ;
	}
	
	/// <summary>
	/// idx 0-2 pick World, Friend or Dump, -1 picks MyRank, and 3-9 pick a board; any other value
	/// changes nothing. If neither the board nor the list type differs from the current one, the
	/// call does nothing.
	/// </summary>
	public void SetPanel( int idx ){
		RankType1 chosenType1 = m_NowRankType1 ;
		RankType2 chosenType2 = m_NowRankType2 ;
		if( idx == 0 ){
			chosenType1 = RankType1.World ;
		}else if( idx == 1 ){
			chosenType1 = RankType1.Friend ;
		}else if( idx == 2 ){
            chosenType1 = RankType1.Dump;
		}else if( idx == 3){
			chosenType2 = RankType2.Gold ;
		}else if( idx == 4){
			chosenType2 = RankType2.Level ;
		}else if( idx == 5){
			chosenType2 = RankType2.Weekly ;
		}else if( idx == 6){
			chosenType2 = RankType2.LastWeek ;
		}else if( idx == 7){
			chosenType2 = RankType2.Point ;
		}else if( idx == 8){
			chosenType2 = RankType2.WWin ;
		}else if( idx == 9){
			chosenType2 = RankType2.WGame ;
		}else if (idx == -1) {
			chosenType1 = RankType1.MyRank;
        }
		
		// When the board changes, a new list type chosen in the same call is applied too, and both
		// take effect once OnBoardLoaded runs; a failed fetch brings back the loaded ones.
		if( chosenType2 != m_NowRankType2 ){
			m_LoadedRankType1 = m_NowRankType1 ;
			m_LoadedRankType2 = m_NowRankType2 ;
			m_NowRankType1 = chosenType1 ;
			m_NowRankType2 = chosenType2 ;
			
			// Point, the one board not matched below, uses this default.
			string board = "cheatScore";
			if( m_NowRankType2 == RankType2.Gold ){
                board = "coin";
			}else if( m_NowRankType2 == RankType2.Level ){
                board = "playerLvl";
			}else if( m_NowRankType2 == RankType2.Weekly ){
				board = "todayScore";
			}else if( m_NowRankType2 == RankType2.LastWeek ){
				board = "lastScore";
			}else if( m_NowRankType2 == RankType2.WWin ){
                board = "wwin";
			}else if( m_NowRankType2 == RankType2.WGame ){
                board = "wgame";
            }
			Loading.Show();
			ZallaDexLogin.GameServer.retreiveLeaderboard(board, OnBoardLoaded);
		}else{
			// Switching list type only re-reads data the server object already holds, so no fetch
			// or loading screen is needed.
			if( chosenType1 != m_NowRankType1 ){
				m_NowRankType1 = chosenType1 ;
				m_NowRankType2 = chosenType2 ;
				ResetDataList() ;
                m_Start = 0;
                ResetItemList();
                m_ScrollPanel.transform.localPosition = new Vector3(0, 0, 0);
                m_ScrollPanel.clipOffset = new Vector2(0, 0);

                SetPlayerCompareValue();
                SetPlayerRank();
            }
		}
	}
	
    /// <summary>
    /// Completes the fetch started in SetPanel. On error only m_Now* is reverted; rows and labels
    /// were never changed, so the display already matches.
    /// </summary>
    void OnBoardLoaded(string error, string message)
    {
        Loading.Hide();
        if (error != null)
        {
            m_NowRankType1 = m_LoadedRankType1 ;
            m_NowRankType2 = m_LoadedRankType2 ;
            return;
        }
		ResetDataList() ;
		m_Start = 0 ;
		ResetItemList() ;
		m_ScrollPanel.transform.localPosition = new Vector3( 0 , 0 , 0 )  ;
		m_ScrollPanel.clipOffset = new Vector2( 0 , 0 )  ;
		
		SetPlayerCompareValue() ;
		SetPlayerRank() ;
	}
	
	void ResetDataList(){
		string board = "cheatScore" ;
		if( m_NowRankType2 == RankType2.Gold ){
            board = "coin";
		}else if( m_NowRankType2 == RankType2.Level ){
            board = "playerLvl";
		}else if( m_NowRankType2 == RankType2.Weekly ){
			board = "todayScore";
		}else if( m_NowRankType2 == RankType2.LastWeek ){
			board = "lastScore";
		}else if( m_NowRankType2 == RankType2.WWin ){
            board = "wwin";
		}else if( m_NowRankType2 == RankType2.WGame ){
            board = "wgame";
        }
		// RankData.Parse formats coin values differently from other scores.
		bool isCoin = m_NowRankType2 == RankType2.Gold;
		

		// MyRank and Dump both fall through to the full-board read in the last branch.
		if( m_NowRankType1 == RankType1.World ){
            m_DataList = RankData.Parse(ZallaDexLogin.GameServer.readLeaderboardTop(board), isCoin);
		}else if( m_NowRankType1 == RankType1.Friend ){
            m_DataList = RankData.Parse(ZallaDexLogin.GameServer.readLeaderboardFriends(board), isCoin);
		}else{
            m_DataList = RankData.Parse(ZallaDexLogin.GameServer.readLeaderboard(board), isCoin);
		}
	}
}
