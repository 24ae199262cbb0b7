/*
 * Confirmation dialog for unlocking a machine. OpenUI records the machine and stone cost and
 * displays the cost, and the check button passes both values to the callback given in Init.
 */
using System;
using UnityEngine;

public class UI_MachineUnlock : UI_FloatMenu 
{
	public UILabel m_Cost;
	public GameObject m_CheckButton;

	private int m_Machine;
	private int m_SpendStone;

	private Action<int,int> d_OnCheckClick;

	public void Init(Action<int,int> i_callback)
	{
		base.Init();
		UIEventListener.Get(m_CheckButton).onClick = new UIEventListener.VoidDelegate(OnCheckClick);
		d_OnCheckClick = i_callback;
	}

	public void OpenUI(int i_machine,int i_cost)
	{
		base.OpenUI();
		m_SpendStone = i_cost;
		m_Cost.text = i_cost.ToString();
		m_Machine = i_machine;
	}

	private void OnCheckClick(GameObject i_go)
	{
		if(d_OnCheckClick!=null)
		{
			// Sends the values stored by the most recent OpenUI.
			d_OnCheckClick(m_Machine,m_SpendStone);
		}
	}
}
