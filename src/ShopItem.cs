/*
 * Holds a shop entry's cost, amount received and key. Clicking the item's own GameObject passes
 * all three to the callback set by Init.
 */
using UnityEngine;
using System;

public class ShopItem : MonoBehaviour
{		
	public int m_Cost;
	
	public int m_GetCount;
	
	public string m_Key;
	
	public Action<int, int, string> d_OnItemClick;
	
	/// <summary>
	/// 註冊商城項目監聽
	/// </summary>
	/// <param name="i_callback">I_callback.</param>
	public void Init(Action<int, int, string> i_callback)
	{
		UIEventListener.Get(gameObject).onClick = OnItemClick;
		
		d_OnItemClick = i_callback;
	}

	/// <summary>
	/// 按下項目
	/// </summary>
	/// <param name="i_go">I_go.</param>
	public void OnItemClick(GameObject i_go)
	{
		if(d_OnItemClick != null)
		{
			// The values are read at click time, so changes to the public fields take effect.
			d_OnItemClick(m_Cost, m_GetCount, m_Key);
		}
	}
}
