/*
 * Logout confirmation float menu that exposes only its confirm button.
 */
using UnityEngine;

public class UI_LogoutAcc : UI_FloatMenu 
{
	public GameObject m_CheckButton;
}
