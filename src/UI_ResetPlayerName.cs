/*
 * Rename dialog: OpenUI shows the cost and clears the input, and the check button sends the typed
 * name to the callback from Init.
 */
using System;
using UnityEngine;

public class UI_ResetPlayerName : UI_FloatMenu
{	
	public GameObject m_PayRoot;
	public GameObject m_FreeRoot;
	public UILabel m_Cost;
	public UIInput m_Input;
	public GameObject m_CheckButton;

	public Action<string> d_OnWantChangeName;

	public void Init(Action<string> i_callback)
	{
		base.Init();
		UIEventListener.Get(m_CheckButton).onClick = new UIEventListener.VoidDelegate(OnCheckClick);
		d_OnWantChangeName = i_callback;
	}

	public void OpenUI(int i_cost)
	{
		OpenUI();
		// A cost of zero hides the paid section; the free section is not toggled here.
		m_PayRoot.SetActive(i_cost!=0);

		m_Cost.text = i_cost.ToString();

		m_Input.value = string.Empty;
	}

	public void OnCheckClick(GameObject i_go)
	{
		if(d_OnWantChangeName!=null)
		{
			d_OnWantChangeName(m_Input.value);
		}
	}
}
