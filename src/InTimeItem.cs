/*
 * Fills one special-stage entry from the caller's values. Labels, condition and coin text are
 * shown as given, the two point values are shortened by StringFunction.MjCoinString, and the key
 * and stage are kept for the caller to read back.
 */
using UnityEngine;

/// <summary>One entry of the special stage list: labels, the stage's point values and its entry condition.</summary>
public class InTimeItem : MonoBehaviour
{
	public UILabel m_Label;
	public UILabel m_Title;
	public UITexture m_Icon;
	public UILabel m_TaiValue;
	public UILabel m_DeValue;
	public UILabel m_Condition;
	public UILabel m_NeedCoin;
	public int stage;

	string m_Key;

	public void Setup(string i_label, string i_title, Texture i_icon, int i_tai, int i_de, string i_condition, string i_needCoin, string i_key, int i_stage)
	{
		m_Label.text = i_label;
		m_Title.text = i_title;
		// A null icon keeps whatever texture the entry already shows.
		if (i_icon != null)
			m_Icon.mainTexture = i_icon;
		m_TaiValue.text = StringFunction.MjCoinString(i_tai);
		m_DeValue.text = StringFunction.MjCoinString(i_de);
		m_Condition.text = i_condition;
		m_NeedCoin.text = i_needCoin;
		m_Key = i_key;
		stage = i_stage;
	}

	public string GetKeyText()
	{
		return m_Key;
	}
}
