/*
 * Shows one normal stage and remembers whether it is open. Setup shortens the point values and
 * needed coins with MjCoinString, shows the lock for a closed entry, and keeps the stage. A tap
 * passes the stage number as text to d_OnItemClick, but only when the entry is open and a handler
 * is set.
 */
using UnityEngine;
using System;

/// <summary>One entry of the normal stage list; a tap on an open entry hands on its stage.</summary>
public class NormalGameItem : MonoBehaviour
{
	public UILabel m_TaiValue;
	public UILabel m_DeValue;
	public UILabel m_Condition;
	public UILabel m_NeedCoin;
	public UILabel m_Title;
	public GameObject m_Lock;

	public Action<string> d_OnItemClick;

	int m_Stage;
	bool m_Active;

	public void Setup(int i_tai, int i_de, string i_condition, int i_needCoin, int i_stage, string i_title, bool i_active)
	{
		m_TaiValue.text = StringFunction.MjCoinString(i_tai);
		m_DeValue.text = StringFunction.MjCoinString(i_de);
		m_Condition.text = i_condition;
		m_NeedCoin.text = StringFunction.MjCoinString(i_needCoin);
		m_Title.text = i_title;
		m_Stage = i_stage;
		m_Active = i_active;
		m_Lock.SetActive(!i_active);
	}

	void OnClick()
	{
		if (m_Active && d_OnItemClick != null)
			d_OnItemClick(m_Stage.ToString());
	}
}
