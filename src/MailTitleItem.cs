using UnityEngine;
using System;

public class MailTitleItem : MonoBehaviour
{	
	/// <summary>
	/// 內容
	///  - 主題
	///  - 背景
	///  - 項目按鈕
	/// </summary>
	public UILabel m_Title;
	public UISprite m_ItemBG;
	public GameObject m_ItemButton;

	private MailType m_MailType;
	
	private string m_Url;
	
	private int m_key;
	
	private Action<int> d_OnItemClick;

	/// <summary>
	/// 初始化註冊項目按鈕監聽
	/// </summary>
	/// <param name="i_callBack">I_call back.</param>
	public void Init(Action<int> i_callBack)
	{
		UIEventListener.Get(m_ItemButton).onClick = OnItemClick;
		
		d_OnItemClick = i_callBack;
	}
	
	/// <summary>
	/// 指定單一項目資料內容
	/// </summary>
	/// <param name="i_title">I_title.</param>
	/// <param name="i_isRead">I_is read.</param>
	/// <param name="i_isLight">I_is light.</param>
	/// <param name="i_key">I_key.</param>
	public void SetItem(string i_title, bool i_isRead, bool i_isLight, int i_key)
	{
		gameObject.SetActive(true);
		
		m_Title.text = i_title;
		
		SetItemBG(i_isLight);
		
		m_key = i_key;
	}
	
	/// <summary>
	/// 關閉此項目
	/// </summary>
	public void CloseUI()
	{
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 設定項目背景光暗
	/// </summary>
	/// <param name="i_isLight">I_is light.</param>
	public void SetItemBG(bool i_isLight)
	{

		if(i_isLight)
		{
			m_ItemBG.spriteName = "Mailbox_Board_Light";
		}else{
			m_ItemBG.spriteName = "Mailbox_Board";
		}
	}
	
	/// <summary>
	/// 按下項目
	/// </summary>
	/// <param name="i_go">I_go.</param>
	private void OnItemClick(GameObject i_go)
	{
		if(d_OnItemClick != null)
		{
			d_OnItemClick(m_key);
		}

		// The background is lit after the callback, so a click marks the item as read in view.
		SetItemBG(true);
	}
}
