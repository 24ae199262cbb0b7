/*
 * Machine list screen holding its item array and toggling its own visibility.
 */
using UnityEngine;

public class UI_MachineMenu : MonoBehaviour 
{
	public MachineItem[] m_Item;

	public void OpenUI()
	{
		this.gameObject.SetActive(true);
	}
	
	public void CloseUI()
	{
		this.gameObject.SetActive(false);
	}
}
