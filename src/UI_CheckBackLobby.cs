using UnityEngine;
using System;

/**** 離開對話窗口 ****/
public class UI_CheckBackLobby : UI_FloatMenu
{
	/// <summary>
	/// 內容
	///  - 打勾鈕
	/// </summary>
	public GameObject m_CheckButton;

	/// <summary>
	/// 初始化註冊打勾鈕監聽
	/// </summary>
	/// <param name="i_callback">I_callback.</param>
	public void Init(Action i_callback)
	{
		base.Init();
		
		// Replaces any earlier handler on the check button.
		UIEventListener.Get(m_CheckButton).onClick = OnCheckClick;
		
		d_OnCheckClick = i_callback;
	}
	
	private Action d_OnCheckClick;

	/// <summary>
	/// 按下打勾鈕
	/// </summary>
	/// <param name="i_go">I_go.</param>
	private void OnCheckClick(GameObject i_go)
	{
		if(d_OnCheckClick != null)
		{
			// The window stays open after the check; the callback must close it if needed.
			d_OnCheckClick();
		}
	}
}
