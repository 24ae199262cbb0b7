using UnityEngine;
using System;

public class UI_CheckDelMail : UI_FloatMenu
{
	/// <summary>
	/// 內容
	///  - 打勾鈕
	/// </summary>
	public GameObject m_CheckButton;

	private string m_Key;

	/// <summary>
	/// 初始化註冊打勾鈕監聽
	/// </summary>
	/// <param name="i_callback">I_callback.</param>
	public void Init(Action<string> i_callback)
	{
		base.Init();
		
		UIEventListener.Get(m_CheckButton).onClick = OnCheckClick;
		
		d_OnCheckClick = i_callback;
	}

	/// <summary>
	/// 開啟 UI 並指定資料內容
	/// </summary>
	/// <param name="i_key">I_key.</param>
	public void OpenUI(string i_key)
	{
		// Only stores the key; the window is not activated here.
		m_Key = i_key;
	}
	
	private Action<string> d_OnCheckClick;

	/// <summary>
	/// 按下打勾鈕
	/// </summary>
	/// <param name="i_go">I_go.</param>
	private void OnCheckClick(GameObject i_go)
	{
		if(d_OnCheckClick != null)
		{
			// Sends the key from the last OpenUI, null before any.
			d_OnCheckClick(m_Key);
		}
	}
}
