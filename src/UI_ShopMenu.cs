/*
 * Shop float menu holding the item entries for buying stones and coins.
 */
using UnityEngine;

public class UI_ShopMenu : UI_FloatMenu 
{
	public ShopItem[] m_BuyStoneItem;
	public ShopItem[] m_BuyCoinItem;
}
