using UnityEngine;
using System;
using ZallaDexLogin;

public class FriendResponseItem : MonoBehaviour
{	
	/// <summary>
	/// 內容
	///  - 朋友大頭貼
	///  - 朋友的等級
	///  - 朋友的名字
	///  - 發送好友邀請的時間
	///  - 同意鈕
	/// </summary>
	public UITexture m_Head;
	public SpriteNumber m_Level;
	public UILabel m_FriendName;
	public UILabel m_LastTime;
	public GameObject m_AgreeButton;
	
	public Texture2D m_BasisHead;
	
	private string m_fbid;
	
	private string m_key;
	
	private Action<string> d_OnAgreeClick;

	/// <summary>
	/// 初始化註冊同意鈕監聽
	/// </summary>
	/// <param name="i_callBack">I_call back.</param>
	public void Init(Action<string> i_callBack)
	{
		// Assigning onClick replaces an earlier handler, so repeated Init does not stack
		// listeners.
		UIEventListener.Get(m_AgreeButton).onClick = OnAgreeClick;
		
		d_OnAgreeClick = i_callBack;
	}
	
	/// <summary>
	/// 指定單一項目資料內容
	/// </summary>
	/// <param name="i_fbid">I_fbid.</param>
	/// <param name="i_level">I_level.</param>
	/// <param name="i_name">I_name.</param>
	/// <param name="i_time">I_time.</param>
	/// <param name="i_key">I_key.</param>
	public void SetItem(string i_fbid, int i_level, string i_name, string i_time, string i_key)
	{
		gameObject.SetActive(true);
		
		m_fbid = i_fbid;
		
		GameServer.LoadFbProfilePic(i_fbid, (error, pic) => { if (m_fbid == i_fbid) OnLoadFbPicture(error, pic); });
		
		m_Level.SetNumber(i_level.ToString());
		
		m_FriendName.text = i_name;
		
		// Unlike the request and search rows, the time arrives already formatted and is shown as
		// given.
		m_LastTime.text = i_time;
		
		m_key = i_key;
	}
	
	/// <summary>
	/// 下載 Facebook 頭貼
	/// </summary>
	/// <param name="error">錯誤訊息</param>
	/// <param name="pic">圖片</param>
	private void OnLoadFbPicture(string error, Texture2D pic)
	{
		// Only a null id falls back to the default head; an empty id uses the loaded picture.
		if( m_fbid == null)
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
	
	/// <summary>
	/// 按下同意鈕
	/// </summary>
	/// <param name="i_go">I_go.</param>
	private void OnAgreeClick(GameObject i_go)
	{
		// Passes the key stored by the last SetItem, null before any.
		if(d_OnAgreeClick != null)
			d_OnAgreeClick(m_key);
	}
}
