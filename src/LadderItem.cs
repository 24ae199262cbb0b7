using UnityEngine;
using ZallaDexLogin;

public class LadderItem : MonoBehaviour
{
	/// <summary>
	/// 內容
	///  - 排行
	///  - 玩家頭貼
	///  - 玩家等級
	///  - 玩家姓名
	///  - 玩家資產
	/// </summary>
	public SpriteNumber m_Rank;
	public UITexture m_Head;
	public UILabel m_Level;
	public UILabel m_PlayerName;
	public SpriteNumber m_EarnValue;
	
	public Texture2D m_BasisHead;
	
	private string m_fbid;
	
	/// <summary>
	/// 指定單一項目資料內容
	/// </summary>
	/// <param name="i_rank">I_rank.</param>
	/// <param name="i_fbid">I_fbid.</param>
	/// <param name="i_level">I_level.</param>
	/// <param name="i_name">I_name.</param>
	/// <param name="i_compareValue">I_compare value.</param>
	public void SetItem(uint i_rank, string i_fbid, int i_level, string i_name, string i_compareValue)
	{
		gameObject.SetActive(true);
		
		// Rank is widened to long to use the numeric SpriteNumber overload.
		m_Rank.SetNumber((long)i_rank);
		
		m_fbid = i_fbid;
		GameServer.LoadFbProfilePic(m_fbid, (error, pic) => { if (m_fbid == i_fbid) OnLoadFbPicture(error, pic); });
		
		m_Level.text = "Lv. " + i_level;
		m_PlayerName.text = i_name;
		
		// The compared value is passed as text, so its digits are shown as given.
		m_EarnValue.SetNumber(i_compareValue);
	}
	
	/// <summary>
	/// 下載 Facebook 頭貼
	/// </summary>
	/// <param name="error">錯誤訊息</param>
	/// <param name="pic">圖片</param>
	private void OnLoadFbPicture(string error, Texture2D pic)
	{
		// Both null and empty ids fall back to the default head here, unlike the friend rows.
		if( m_fbid == null || m_fbid == string.Empty)
		{
			m_Head.mainTexture = m_BasisHead;
		}
		else
		{
			m_Head.mainTexture = pic;
		}
	}
	
	/// <summary>
	/// 關閉此項目
	/// </summary>
	public void CloseUI()
	{
		gameObject.SetActive(false);
	}
}
