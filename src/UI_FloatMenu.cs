using UnityEngine;
using System;

public class UI_FloatMenu : MonoBehaviour
{
	/// <summary>
	/// 內容
	///  - 關閉鈕
	///  - 頁面按鈕集
	///  - 目前所在頁(預設值)
	/// </summary>
	public GameObject m_CloseButton;
	public TabSwitchButton[] m_TabButton;
	public int m_NowTab;

	/// <summary>
	/// 初始化註冊關閉鈕監聽
	/// </summary>
	public virtual void Init()
	{
		UIEventListener.Get(m_CloseButton).onClick = OnCloseClick;
		
		// Uses += so calling Init again adds the tab handler twice.
		for(int i=0; i<m_TabButton.Length; i++)
		{
			m_TabButton[i].d_OnButtonClick += OnTabClick;
		}
	}
	
	/// <summary>
	/// 開啟UI
	/// </summary>
	public virtual void OpenUI()
	{
		// Tab 0 is announced before activation, even when already on it.
		if(d_OnTabOpen != null)
			d_OnTabOpen(0);
		
		gameObject.SetActive(true);
		
		// Reopening always returns to the first tab.
		if(m_NowTab != 0)
		{
			m_TabButton[m_NowTab].SwitchOff();
			m_NowTab = 0;
			m_TabButton[0].SwitchOn();
		}
	}
	
	/// <summary>
	/// 關閉UI
	/// </summary>
	public void CloseUI()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 按下關閉鈕
	/// </summary>
	/// <param name="i_go">I_go.</param>
	private void OnCloseClick(GameObject i_go)
	{
		CloseUI();
	}
	
	/// <summary>
	/// 按下頁面按鈕
	/// </summary>
	/// <param name="i_index">I_index.</param>
	private void OnTabClick(int i_index)
	{
		OpenTab(i_index);
	}
	
	public Action<int> d_OnTabOpen;

	/// <summary>
	/// 打開目標頁面
	/// </summary>
	/// <param name="i_index">I_index.</param>
	public void OpenTab(int i_index)
	{
		// Clicking the open tab does nothing; otherwise listeners hear the new tab before the
		// buttons switch.
		if(m_NowTab != i_index)
		{
			
			if(d_OnTabOpen != null)
				d_OnTabOpen(i_index);
			
			m_TabButton[m_NowTab].SwitchOff();
			m_NowTab = i_index;
			m_TabButton[i_index].SwitchOn();
		}
	}
}
