/*
 * Ranking menu holding a scrolling list of entries plus a separate entry for the player.
 */
using UnityEngine;

public class UI_LadderMenu : UI_FloatMenu 
{
	public LoopScroll m_LoopScroll;
	public LadderItem[] m_Item;
	public LadderItem m_SelfItem;
}
