/*
 * Shows the player's current mission with its progress and its coin and XP rewards, and lets the
 * reward be collected once progress reaches the target. Collect asks the server to report the
 * mission. On success the coins are added locally, notices are shown, and the next mission is
 * requested, after which the panel redraws itself.
 */
using UnityEngine;

public class P5UI_310_Mission : MonoBehaviour {
	public UIWidget myButton;
	public UILabel m_MissionInfo ;
	public UILabel CoinValue ;
	public UILabel ExpValue ;
	public GameObject m_DailyButton ;
	public GameObject m_ReceiveButton;
	
	void OnDisable(){
		NguiUtil.TweenSize( myButton , 1 , 8 , true ) ;
        myButton.depth--;
	}
	
	void OnEnable(){
		NguiUtil.TweenSize( myButton , 1.25f , 8 , true ) ;
        myButton.depth++;
		// A missionID of 0 means no mission, so the text is cleared and the reward and receive
		// button are hidden.
		if( ZallaDexLogin.GameServer.LastMission.missionID == 0 ){
			m_MissionInfo.text = string.Empty ;
			CoinValue.SetActive( false ) ;
			m_ReceiveButton.SetActive( false ) ;
		}else{
			CoinValue.SetActive( true ) ;
			m_ReceiveButton.SetActive( true ) ;
			ZallaDexLogin.Mission m = ZallaDexLogin.GameServer.LastMission;
            // Progress is capped so the label cannot show something like 7/5.
            if (m.complete > m.count)
                m.complete = m.count;
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            // Only the text before the first '-' is used as the localization key.
            string[] nameParts = m.mName.Split('-');
            builder.Append(TextLocalization.Language.text(nameParts[0])).Append("\n(").Append(m.complete).Append('/').Append(m.count).Append(')');
            m_MissionInfo.text = builder.ToString();
            CoinValue.text = m.coin.MjCoinString();
            ExpValue.text = m.xp.ToString("N0");
            if (m.complete >= m.count)
            {
                m_ReceiveButton.SetActive(true);
            }
            else
            {
                m_ReceiveButton.SetActive(false);
            }
		}
	}

    public void Collect()
    {
        if (ZallaDexLogin.GameServer.LastMission.missionID == 0) return;
        if (ZallaDexLogin.GameServer.LastMission.complete < ZallaDexLogin.GameServer.LastMission.count) return;
        Loading.Show();
        ZallaDexLogin.GameServer.missionQuery(ZallaDexLogin.GameServer.LastMission.missionID, OnMissionReport);
    }
    
	void OnMissionReport(string error, string message)
    {
        if (error != null)
        {
            Loading.Hide();
            return;
        }
		MjSave.earnCurrency(InGameCurrency.coin, ZallaDexLogin.GameServer.LastMission.coin);
        var m = ZallaDexLogin.GameServer.LastMission;
        TextEffect.Notice(TextLocalization.Language.text("earn") + "[0000D4]" + m.xp.ToString("N0") + " [FF0000]XP");
        TextEffect.Notice(TextLocalization.Language.text("earn") + "[0000D4]" + m.coin.MjCoinString() + "[-] " + TextLocalization.Language.text("coin"));
        ZallaDexLogin.GameServer.missionQuery(0, OnMissionLoaded);
    }
    
    void OnMissionLoaded(string error, string message)
    {
        Loading.Hide();    
        // Calling both keeps the button tween and depth change balanced while the labels are
        // rebuilt; this runs even if the reload reported an error.
        OnDisable() ;
        OnEnable() ;
    }
}
