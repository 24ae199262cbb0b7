/*
 * Mission float menu that groups the daily and trophy panels.
 */
using UnityEngine;

public class UI_MissionMenu : UI_FloatMenu
{
	public DailyPanel m_Daily;
	public TrophyPanel m_Trophy;
}
