/*
 * Float menu holding the buttons for adjusting gems, level, coins, missions and unlocks; it
 * declares references only and wires no handlers.
 */
using UnityEngine;

public class UI_GameMasterMenu : UI_FloatMenu 
{
	public GameObject m_AddGem1Button;
	public GameObject m_AddGem1000Button;
	public GameObject m_GemClearButton;
	public GameObject m_AddLevel1Button;
	public GameObject m_SetLevel1Button;
	public GameObject m_CoinClearButton;
	public GameObject m_MissionClearButton;
	public GameObject m_UnlockClearButton;
}
