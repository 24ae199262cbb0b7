/*
 * Start screen holding its start button; OpenUI and CloseUI toggle its object.
 */
using UnityEngine;

public class UI_StartMenu : MonoBehaviour 
{
	public GameObject m_StartButton;

	public void OpenUI()
	{
		this.gameObject.SetActive(true);
	}
	
	public void CloseUI()
	{
		this.gameObject.SetActive(false);
	}
}
