using UnityEngine;
using System;

public class UI_BetUnlock : UI_FloatMenu
{
	/// <summary>
	/// 內容
	///  - 解鎖費用
	///  - 打勾鈕
	/// </summary>
	public UILabel m_Cost;
	public GameObject m_CheckButton;
	
	private int m_Machine;
	private int m_Bet;

	/// <summary>
	/// 初始化註冊打勾鈕監聽
	/// </summary>
	/// <param name="i_callback">I_callback.</param>
	public void Init(Action<int, int> i_callback)
	{
		base.Init();
		
		UIEventListener.Get(m_CheckButton).onClick = OnCheckClick;
		
		d_OnCheckClick = i_callback;
	}
	
	/// <summary>
	/// 開啟UI 並指定資料內容
	/// </summary>
	/// <param name="i_machine">I_machine.</param>
	/// <param name="i_bet">I_bet.</param>
	/// <param name="i_cost">I_cost.</param>
	public void OpenUI(int i_machine, int i_bet, int i_cost)
	{
		// Does not call OpenUI or activate the object, so the caller must show it.
		m_Cost.text = i_cost.ToString();
		
		m_Machine = i_machine;
		m_Bet = i_bet;
	}
	
	private Action<int, int> d_OnCheckClick;
	private void OnCheckClick(GameObject i_go)
	{
		if(d_OnCheckClick != null)
		{
			// Sends the machine and bet stored by the last OpenUI.
			d_OnCheckClick(m_Machine, m_Bet);
		}
	}
}
