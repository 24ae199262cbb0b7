/*
 * Lobby panel holding three button references; OpenUI and CloseUI just toggle the whole object
 * active.
 */
using UnityEngine;

public class UI_LobbyMenu : MonoBehaviour 
{
	public GameObject m_EarnStoneButton;
	public GameObject m_ShopButton;
	public GameObject m_LadderButton;
	
	public void OpenUI()
	{
		this.gameObject.SetActive(true);
	}
	
	public void CloseUI()
	{
		this.gameObject.SetActive(false);
	}
}
