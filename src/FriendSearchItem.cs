using UnityEngine;
using System;
using ZallaDexLogin;

public class FriendSearchItem : MonoBehaviour
{	
	/// <summary>
	/// 內容
	///  - 朋友大頭貼
	///  - 朋友的等級
	///  - 朋友的名字
	///  - 發送好友邀請的時間
	///  - 要求鈕
	/// </summary>
	public UITexture m_Head;
	public SpriteNumber m_Level;
	public UILabel m_FriendName;
	public UILabel m_LastTime;
	public GameObject m_RequireButton;
	
	public Texture2D m_BasisHead;
	
	private string m_fbid;
	
	private string m_key;
	
	private Action<string> d_OnRequireClick;

	/// <summary>
	/// 初始化註冊要求鈕監聽
	/// </summary>
	/// <param name="i_callBack">I_call back.</param>
	public void Init(Action<string> i_callBack)
	{
		UIEventListener.Get(m_RequireButton).onClick = OnRequireClick;
		
		d_OnRequireClick = i_callBack;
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
		
		// The picture loads asynchronously; one that lands after the row was reused is dropped.
		GameServer.LoadFbProfilePic(i_fbid, (error, pic) => { if (m_fbid == i_fbid) OnLoadFbPicture(error, pic); });
		
		m_Level.SetNumber(i_level.ToString());
		
		m_FriendName.text = i_name;
		OnTimeCalculation(i_time);
		
		m_key = i_key;
	}
	
	/// <summary>
	/// 下載 Facebook 頭貼
	/// </summary>
	/// <param name="error">錯誤訊息</param>
	/// <param name="pic">圖片</param>
	private void OnLoadFbPicture(string error, Texture2D pic)
	{
		// Only a null id shows the default head; an empty id keeps the loaded picture.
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
	/// 最後聯線時間計算
	/// </summary>
	/// <param name="i_time">I_time.</param>
	private void OnTimeCalculation(DateTime i_time)
	{
		// Subtracts 12 hours from local time before diffing, the same offset as the request row.
		double elapsed = (DateTime.Now.AddHours(-12) - i_time).TotalMinutes;
		// Days at 1440 minutes and up, hours from 60 to 1439, otherwise minutes, including
		// negative differences.
		if(elapsed >= 24*60)
		{
			// Example: 3000 minutes becomes 2.08 days and shows as "2".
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
	/// 關閉此項目
	/// </summary>
	public void CloseUI()
	{
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 按下要求鈕
	/// </summary>
	/// <param name="i_go">I_go.</param>
	private void OnRequireClick(GameObject i_go)
	{
		// Sends the key from the last SetItem, null before any.
		if(d_OnRequireClick != null)
			d_OnRequireClick(m_key);
	}
}
