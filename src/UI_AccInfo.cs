using UnityEngine;

public class UI_AccInfo : UI_FloatMenu
{
	/// <summary>
	/// 內容
	///  - 好友數
	///  - 玩家大頭貼
	///  - 玩家姓名
	///  - 玩家等級
	///  - 玩家經驗值
	///  - 玩家持有幣數
	///  - 玩家持有玉石
	///  - 姓名重置鈕
	///  - 按此購買玉石 Button
	///  - Google 綁定鈕
	///  - Facebook 綁定鈕
	///  - 尚未綁定 Google
	///  - 尚未綁定 Facebook
	///  - 傳送訊息鈕
	///  - 登出鈕
	/// </summary>
	public UILabel m_FriendCount;
	public UITexture m_HeadTexture;
	public UILabel m_PlayerName;
	public SpriteNumber m_PlayerLevel;
	public UIProgressBar m_ExpBar;
	public UILabel m_ExpValue;
	public SpriteNumber m_CoinValue;
	public SpriteNumber m_StoneValue;
	
	public Texture m_DefaultAvatar;
	
	public GameObject m_RenameButton;
	public GameObject m_StoneButton;
	public GameObject m_GpBindButton;
	public GameObject m_FbBindButton;
	public GameObject m_GpNotButton;
	public GameObject m_FbNotButton;
	public GameObject m_ShowAccButton;
	public GameObject m_LogoutButton;
	
	/// <summary>
	/// 開啟 UI 並指定內容物
	/// </summary>
	/// <param name="i_friendCount">I_friend count.</param>
	/// <param name="i_head">I_head.</param>
	/// <param name="i_name">I_name.</param>
	/// <param name="i_level">I_level.</param>
	/// <param name="i_nowExp">I_now exp.</param>
	/// <param name="i_stepExp">I_step exp.</param>
	/// <param name="i_coin">I_coin.</param>
	/// <param name="i_stone">I_stone.</param>
	public void OpenUI(int i_friendCount, Texture i_head, string i_name, int i_level, int i_nowExp, int i_stepExp, string i_coin, string i_stone)
	{
		OpenUI();
		
		
		m_FriendCount.text = i_friendCount.ToString();
		// A missing head picture falls back to the default avatar.
		if(i_head != null)
		{
			m_HeadTexture.mainTexture = i_head;
		}
		else
		{
			m_HeadTexture.mainTexture = m_DefaultAvatar;
		}
		
		m_PlayerName.text = i_name;
		
		// Level goes through the text overload.
		m_PlayerLevel.SetNumber(i_level.ToString());
		// Integer math first: 45 of 100 gives 45 then 0.45. A zero step throws, and large exp can
		// overflow the times 100.
		m_ExpBar.value = i_nowExp*100 / i_stepExp * 0.01f;
		m_ExpValue.text = i_nowExp.ToString() + "/" + i_stepExp.ToString();
		
		m_CoinValue.SetNumber(i_coin);
		m_StoneValue.SetNumber(i_stone);
	}
}
