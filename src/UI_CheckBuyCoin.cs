using UnityEngine;
using System;

/**** 購買 Coin 對話視窗 ****/
public class UI_CheckBuyCoin : UI_FloatMenu
{
	/// <summary>
	/// 內容
	///  - 對話
	///  - 打勾鈕
	/// </summary>
	public UILabel m_message;
	
	private int m_cost;
	private int m_count;
	private string m_key; 
	public GameObject m_CheckButton;

	/// <summary>
	/// 初始化註冊打勾鈕監聽
	/// </summary>
	/// <param name="i_callback">I_callback.</param>
	public void Init(Action<int ,int ,string> i_callback)
	{
		base.Init();
		
		UIEventListener.Get(m_CheckButton).onClick = OnCheckClick;
		
		d_OnCheckClick = i_callback;
	}
	
	/// <summary>
	/// 開啟 UI 指定資料內容
	/// </summary>
	/// <param name="i_cost">I_cost.</param>
	/// <param name="i_count">I_count.</param>
	/// <param name="i_key">I_key.</param>
	public void OpenUI(int i_cost, int i_count, string i_key)
	{
		m_cost = i_cost;
		m_count = i_count;
		m_key = i_key;
		// Base OpenUI resets to the first tab and shows the window before the text is set.
		base.OpenUI();
		// The count uses "N0" so thousands are grouped by the current culture.
		m_message.text = TextLocalization.Language.text("buycoinA")+
						 i_count.ToString("N0")+
						 TextLocalization.Language.text("21004");
	}
	
	private Action<int, int, string> d_OnCheckClick;

	/// <summary>
	/// 按下打勾鈕
	/// </summary>
	/// <param name="i_go">I_go.</param>
	private void OnCheckClick(GameObject i_go)
	{
		if(d_OnCheckClick != null)
		{
			d_OnCheckClick(m_cost, m_count, m_key);
		}
	}
}
