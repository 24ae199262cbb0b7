/*
 * Confirmation dialog for unlocking a room. OpenUI stores the machine, level and stone cost and
 * displays the cost, and the check button returns all three to the Init callback.
 */
using System;
using UnityEngine;

public class UI_RoomUnlock : UI_FloatMenu 
{
	public UILabel m_Cost;
	public GameObject m_CheckButton;
	
	private int m_Machine;
	private int m_Level;
	private int m_SpendStone;
	
	private Action<int,int,int> d_OnCheckClick;
	
	public void Init(Action<int,int,int> i_callback)
	{
		base.Init();
		UIEventListener.Get(m_CheckButton).onClick = new UIEventListener.VoidDelegate(OnCheckClick);
		d_OnCheckClick = i_callback;
	}
	
	public void OpenUI(int i_machine,int i_level,int i_cost)
	{
		base.OpenUI();
		m_SpendStone = i_cost;
		m_Cost.text = i_cost.ToString();
		m_Machine = i_machine;
		m_Level = i_level;
	}
	
	private void OnCheckClick(GameObject i_go)
	{
		if(d_OnCheckClick!=null)
		{
			// Uses the values from the most recent OpenUI, so OpenUI must run before the button is
			// clicked.
			d_OnCheckClick(m_Machine,m_Level,m_SpendStone);
		}
	}
}
