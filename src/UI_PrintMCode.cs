/*
 * Dialog that opens and then displays a uid and a code in two labels.
 */
using UnityEngine;

public class UI_PrintMCode : UI_FloatMenu
{
	public UILabel m_uid;
	public UILabel m_mCode;
	public GameObject m_PrintButton;

	public void OpenUI(string i_uid,string i_mCode)
	{
		OpenUI();
		m_uid.text = i_uid;
		m_mCode.text = i_mCode;
	}
}
