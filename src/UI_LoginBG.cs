/*
 * Login background that shows the player id and the version text.
 */
using UnityEngine;


public class UI_LoginBG : MonoBehaviour 
{
	public UILabel m_PlayID;
	public UILabel m_Version;


	public void SetID(string i_id)
	{	
		// An empty or null id blanks the label instead of showing a bare prefix; an id of abc
		// becomes ID : abc.
		if(i_id==string.Empty||i_id==null)
		{
			m_PlayID.text = string.Empty;
			return;
		}
		m_PlayID.text = "ID : "+i_id;
	}


	public void SetVer(string i_ver)
	{
		m_Version.text = i_ver;
	}

	public void OpenUI()
	{
		this.gameObject.SetActive(true);
	}
	
	public void CloseUI()
	{
		this.gameObject.SetActive(false);
	}


}
