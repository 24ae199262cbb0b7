/*
 * Shows and hides overlay objects for a slot machine's special modes. OpenUI records the machine
 * number, and CloseUI uses that stored number, not its own parameter, to choose what to hide:
 * machines 0, 1, 2, 3, 5 and 8 hide every result object, 4, 7 and 9 hide every reef object, and
 * any other number hides neither.
 */
using UnityEngine;

/// <summary>
/// Special mode.
/// </summary>
public class SpecialMode : MonoBehaviour 
{
	public GameObject[] m_Result;
	
	int m_Machine;
	public string[] m_SpriteName;
	public GameObject[] m_Reef;
	
	
	// Use this for initialization
	public void OpenUI(int i_machine)
	{
		gameObject.SetActive(true);
		m_Machine = i_machine;
	}
	
	
	public void ShowTextureMode(int i_texture)
	{
		m_Result[i_texture].SetActive (true);
	}
	
	public void ShowTextureChMode(int i_texture, int i_Fu)
	{
		m_Result[i_texture].GetComponent<UISprite>().spriteName = m_SpriteName[i_Fu];
		m_Result[i_texture].SetActive (true);
	}
	
	public void ShowWildMode()
	{
		for(int i=0; i<m_Reef.Length; i++)
		{
			m_Reef [i].SetActive (true);
		}
	}
	
	
	public void CloseUI(int i_machine)
	{
		gameObject.SetActive(false);
		
		if(m_Machine == 0 || m_Machine == 1 || m_Machine == 2 || 
			m_Machine == 3 || m_Machine == 5 || m_Machine == 8 )
		{
			for(int i=0; i<m_Result.Length; i++)
			{		
				m_Result[i].SetActive (false);
			}
		}
		
		if(m_Machine == 4 || m_Machine == 7 || m_Machine == 9)
		{
			for(int i=0; i<m_Reef.Length; i++)
			{		
				m_Reef[i].SetActive (false);
			}	
		}
	}
}
