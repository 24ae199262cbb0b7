using UnityEngine;
using System;
using ZallaDexLogin;

public class FriendRequireItem : MonoBehaviour
{	
	/// <summary>
	/// 內容
	///  - 朋友大頭貼
	///  - 朋友的等級
	///  - 朋友的名字
	///  - 發送好友邀請的時間
	///  - 取消鈕
	/// </summary>
	public UITexture m_Head;
	public SpriteNumber m_Level;
	public UILabel m_FriendName;
	public UILabel m_LastTime;
	public GameObject m_CancelButton;
	
	public Texture2D m_BasisHead;
	
	private string m_fbid;
	
	private string m_key;
	
	private Action<string> d_OnCancelClick;

	/// <summary>
	/// 初始化註冊取消鈕監聽
	/// </summary>
	/// <param name="i_callBack">I_call back.</param>
	public void Init(Action<string> i_callBack)
	{
		// Assigning onClick replaces any earlier handler, so calling Init twice does not stack
		// listeners.
		UIEventListener.Get(m_CancelButton).onClick = OnCancelClick;
		
		d_OnCancelClick = i_callBack;
	}
	
	/// <summary>
	/// 指定單一項目資料內容
	/// </summary>
	/// <param name="i_fbid">I_fbid.</param>
	/// <param name="i_level">I_level.</param>
	/// <param name="i_name">I_name.</param>
	/// <param name="i_time">I_time.</param>
	/// <param name="i_key">I_key.</param>
	public void SetItem(string i_fbid, int i_level, string i_name, DateTime i_time, string i_key)
	{
		gameObject.SetActive(true);
		
		m_fbid = i_fbid;
		
		// The picture arrives through a callback; one for the previous friend of a reused row is
		// dropped.
		GameServer.LoadFbProfilePic(i_fbid, (error, pic) => { if (m_fbid == i_fbid) OnLoadFbPicture(error, pic); });
		
		m_Level.SetNumber(i_level.ToString());
		
		m_FriendName.text = i_name;
		OnTimeCalculation(i_time);
		
		m_key = i_key;
	}
	
	/// <summary>
	/// 最後聯線時間計算
	/// </summary>
	private void OnTimeCalculation(DateTime i_time)
	{
		// The server time is taken as 12 hours ahead of local time, so 12 hours are removed before
		// diffing. Example: a request sent 90 minutes ago gives 90, shown as "1" plus the hours
		// suffix, since "0" format rounds 1.5 to 2 only past .5.
		double elapsed = (DateTime.Now.AddHours(-12) - i_time).TotalMinutes;
		// Buckets are days at 1440 minutes and up, hours from 60 to 1439, minutes below 60; a
		// negative difference falls into the minutes bucket.
		if(elapsed >= 24*60)
		{
			elapsed /= 24*60;
			m_LastTime.text = TextLocalization.Language.text("less") + elapsed.ToString("0") + TextLocalization.Language.text("daysAgo");
		}
		else if(elapsed >= 60 && elapsed < 24*60)
		{
			elapsed /= 60;
			m_LastTime.text = TextLocalization.Language.text("less") + elapsed.ToString("0") + TextLocalization.Language.text("hoursAgo");
		}
		else if(elapsed < 60)
		{
			m_LastTime.text = TextLocalization.Language.text("less") + elapsed.ToString("0") + TextLocalization.Language.text("minutesAgo");
		}
	}
	
	/// <summary>
	/// 下載 Facebook 頭貼
	/// </summary>
	/// <param name="error">錯誤訊息</param>
	/// <param name="pic">圖片</param>
	private void OnLoadFbPicture(string error, Texture2D pic)
	{
		// Only a null id gets the default head; an empty id still takes whatever picture the
		// loader returns.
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
	/// 按下取消鈕
	/// </summary>
	/// <param name="i_go">I_go.</param>
	private void OnCancelClick(GameObject i_go)
	{
		// Passes the request key stored by SetItem; before SetItem it is null.
		if(d_OnCancelClick != null)
			d_OnCancelClick(m_key);
	}
}
