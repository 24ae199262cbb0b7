/*
 * Confirmation dialog for a spin unlock. OpenUI stores the machine and spin value and displays the
 * cost, and the check button passes the machine and spin value to the Init callback.
 */
using System;
using UnityEngine;

public class UI_SpinUnlock : UI_FloatMenu 
{
	public UILabel m_Cost;
	public GameObject m_CheckButton;
	
	private int m_Machine;
	private int m_SpinTime;
	
	private Action<int,int> d_OnCheckClick;
	
	public void Init(Action<int,int> i_callback)
	{
		base.Init();
		UIEventListener.Get(m_CheckButton).onClick = new UIEventListener.VoidDelegate(OnCheckClick);
		d_OnCheckClick = i_callback;
	}
	
	public void OpenUI(int i_machine,int i_spinTime,int i_cost)
	{
		// The cost is only displayed; it is not stored or sent with the click.
		m_Cost.text = i_cost.ToString();
		m_Machine = i_machine;
		m_SpinTime = i_spinTime;
	}
	
	private void OnCheckClick(GameObject i_go)
	{
		if(d_OnCheckClick!=null)
		{
			d_OnCheckClick(m_Machine,m_SpinTime);
		}
	}
}
