/*
 * Recycles a fixed set of item transforms as an endless vertical list inside a clipped NGUI panel.
 * Start hooks OnMove to the panel's clip movement, and ResetItem lays the items out and puts the
 * panel back at offset zero. OnMove then moves whichever item has scrolled out of view to the
 * opposite end. Each time an item is placed, onRepositionItem receives its GameObject, its slot in
 * m_ItemList and the data index it should now show.
 */
using UnityEngine;
using System;

public class LoopScroll : MonoBehaviour {
	
	public Transform[] m_ItemList;
	public Action<GameObject,int,int> onRepositionItem;
	public float m_itemSize;
	public UIPanel m_Panel;
	/// <summary>
	/// 資料陣列頭端的資料索引
	/// </summary>
	public int m_HeadDataIndex = 0;

	/// <summary>
	/// Whole item sizes the clip offset has moved from zero. It goes negative when scrolling down.
	/// </summary>
	private int m_NowStep;
	/// <summary>
	/// 目前顯示列表陣列頭端指標
	/// </summary>
	private int m_NowHeadIndex;
	
	void Start () {
		m_Panel.onClipMove = OnMove;
	}
	
	/// <summary>
	/// 重置內容物
	/// </summary>
	public void ResetItem()
	{
		m_NowStep = 0;
		m_NowHeadIndex = 0;
		
		for(int i=0; i<m_ItemList.Length; i++)
		{
			// Centres the column on zero. With 5 items of size 100, item 0 sits at y=200 and item
			// 4 at y=-200, showing data indices m_HeadDataIndex to m_HeadDataIndex+4.
			m_ItemList[i].localPosition = new Vector3(0
				,(m_ItemList.Length-1)  * m_itemSize * 0.5f, 0)
										 - new Vector3(0, i* m_itemSize, 0);

			if(onRepositionItem != null)
				onRepositionItem(m_ItemList[i].gameObject, i, i+m_HeadDataIndex);
		}
		
		// Resetting the offset and position together, and clearing momentum and spring, keeps the
		// next clip move from reapplying the old scroll.
		m_Panel.clipOffset = Vector2.zero;
		m_Panel.transform.localPosition = Vector3.zero;

		var mScrollView = m_Panel.GetComponent<UIScrollView>();
		mScrollView.currentMomentum = Vector3.zero;
		mScrollView.DisableSpring();
	}

	/// <summary>
	/// 對裁切面板進行重新分配內容物
	/// </summary>
	/// <param name="panel">裁切面板</param>
	private void OnMove(UIPanel panel)
	{
		float clipY = panel.clipOffset.y;
		
		// Each full item size crossed up moves the tail item above the head; each below the current
		// step moves the head item below the tail.
		while(clipY > (m_NowStep+1)*m_itemSize)
		{
			m_NowStep++;
			// The tail slot lands one size above the current top and shows the data index just
			// before the head's.
			m_ItemList[GetTailIndex()].localPosition = new Vector3(0,m_NowStep  * m_itemSize + (m_ItemList.Length-1)  * m_itemSize * 0.5f, 0);

			if(onRepositionItem != null)
				onRepositionItem(m_ItemList[GetTailIndex()].gameObject, GetTailIndex(), -m_NowStep+m_HeadDataIndex);
			
			if(m_NowHeadIndex == 0)
			{
				m_NowHeadIndex = m_ItemList.Length - 1;
			}else{
				m_NowHeadIndex--;
			}
		}
		while(clipY < (m_NowStep)*m_itemSize){
			m_NowStep--;
			// Example with 5 items of size 100: clipY reaches -30, the step becomes -1, and the
			// head goes to y=-300 showing data index 5, directly under data index 4 at -200.
			m_ItemList[m_NowHeadIndex].localPosition = new Vector3(0,m_NowStep  * m_itemSize - (m_ItemList.Length-1)  * m_itemSize * 0.5f, 0);
			if(onRepositionItem != null)
				onRepositionItem(m_ItemList[m_NowHeadIndex].gameObject, m_NowHeadIndex, m_ItemList.Length-1 - m_NowStep+m_HeadDataIndex);
			
			if(m_NowHeadIndex == m_ItemList.Length - 1)
			{
				m_NowHeadIndex = 0;
			}else{
				m_NowHeadIndex++;
			}
		}
	}
	
	/// <summary>
	/// 取得陣列尾端索引
	/// </summary>
	/// <returns>陣列尾端索引.</returns>
	private int GetTailIndex()
	{
		// The tail is the slot just before the head, wrapping from 0 to the last slot.
		if(m_NowHeadIndex == 0)
		{
			return m_NowHeadIndex + m_ItemList.Length - 1;
		}else{
			return m_NowHeadIndex - 1;
		}
	}
}
