using UnityEngine;

/// <summary>One tile back in the tile-back carousel: the back's pattern on the tile's base.</summary>
public class FlowerItem : DeskItem
{
	public UISprite m_Base;

	public void Setup(string i_base, string i_key, bool i_select)
	{
		m_Base.spriteName = i_base;
		Setup(i_key, i_select);
	}
}
