/*
 * Login choice screen holding three login button references; OpenUI and CloseUI toggle its object.
 */
using UnityEngine;

public class UI_LoginMenu : MonoBehaviour 
{
	public GameObject m_NormalButton;
	public GameObject m_FbButton;
	public GameObject m_GpButton;

	void Awake() 
	{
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
