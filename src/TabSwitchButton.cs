/*
 * Tab button that swaps which object groups are shown. A click reports m_Index to d_OnButtonClick,
 * which UI_FloatMenu subscribes to.
 */
using UnityEngine;
using System;

public class TabSwitchButton : MonoBehaviour
{
	public int m_Index;
	public GameObject[] m_Active;
	public GameObject[] m_Inactive;
	
	private void OnClick()
	{
		if(d_OnButtonClick != null)
			d_OnButtonClick(m_Index);
	}
	
	public Action<int> d_OnButtonClick;
	
	/// <summary>
	/// Shows m_Active and hides m_Inactive. SwitchOff does the reverse.
	/// </summary>
	public void SwitchOn()
	{
		for(int i=0; i<m_Active.Length; i++)
		{
			GoUtil.SetActive(m_Active, true);
		}
		
		for(int i=0; i<m_Inactive.Length; i++)
		{
			GoUtil.SetActive(m_Inactive, false);
		}
	}
	
	public void SwitchOff()
	{
		for(int i=0; i<m_Active.Length; i++)
		{
			GoUtil.SetActive(m_Active, false);
		}
		
		for(int i=0; i<m_Inactive.Length; i++)
		{
			GoUtil.SetActive(m_Inactive, true);
		}
	}
}
