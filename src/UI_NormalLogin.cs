/*
 * Account login dialog whose account button hands the typed uid and code to the callback set in
 * Init.
 */
using System;
using UnityEngine;

public class UI_NormalLogin : UI_FloatMenu
{
	public GameObject m_QuickButton;
	public GameObject m_AccountButton;
	public UIInput m_UID;
	public UIInput m_Mcode;	

	private Action<string, string> d_OnAccountClick;

	public void Init(Action<string,string> i_callback)
	{
		base.Init();	
		UIEventListener.Get(m_AccountButton).onClick = new UIEventListener.VoidDelegate(OnAccountClick);
		d_OnAccountClick = i_callback;
	}

	private void OnAccountClick(GameObject i_go)
	{
		if(d_OnAccountClick!=null)
		{
			// Both values are passed exactly as typed, including empty strings.
			d_OnAccountClick(m_UID.value,m_Mcode.value);
		}
	}
}
