/*
 * Mail reader that shows one selected mail and routes its buttons to caller callbacks.
 * SetMailDetail stores the mail type, url and key that the click handlers share, and
 * ClearMailDetail or OpenUI reset the key to -1 so no mail is selected. The function button acts
 * by type: web page mails pass their url, receivable mails pass their key, and other types do
 * nothing.
 */
using System;
using UnityEngine;

public class UI_MailMenu : UI_FloatMenu
{
	public LoopScroll m_MailLoopScroll;
	public MailTitleItem[] m_MailItem;
	public UILabel m_ContentText;
	public GameObject m_DelButton;
	public GameObject m_FunButton;
	public GameObject m_WebPageRoot;
	public GameObject m_ReceiveRoot;
	public GameObject m_HaveReceiveRoot;
	public GameObject m_WriteButton;
	public UI_WriteMail m_WriteMail;
	public AudioContorl m_AudioContor;

	private MailType m_mailType;
	private string	m_url;
	private int		m_NowMailKey;

	public Action<int> d_OnDelClick;
	public Action<int> d_OnReceiveClick;
	public Action<string> d_OnWebPageClick;
	
	public void Init(Action<int> i_onDel,Action<int> i_onReceive,Action<string> i_onWebPage)
	{
		base.Init();
		d_OnDelClick = i_onDel;
		d_OnReceiveClick = i_onReceive;
		d_OnWebPageClick = i_onWebPage;
		UIEventListener.Get(m_DelButton).onClick = new UIEventListener.VoidDelegate(OnDelClick);
		UIEventListener.Get(m_FunButton).onClick = new UIEventListener.VoidDelegate(OnFunClick);
		UIEventListener.Get (m_WriteButton).onClick = new UIEventListener.VoidDelegate (OnWriteClick);
	}

	public override void OpenUI()
	{
		// Reset on each open so no earlier mail still counts as current for IsNowMail.
		m_NowMailKey = -1;
		base.OpenUI();
	}

	public void SetMailDetail(string i_text,MailType i_type,string i_url,int i_key)
	{
		m_ContentText.text = i_text;

		m_mailType = i_type;
		// Exactly one of the three roots is shown for WebPage, Receive or HaveReceive, and any
		// other type hides all three.
		m_WebPageRoot.SetActive(i_type==MailType.WebPage);
		m_ReceiveRoot.SetActive(i_type==MailType.Receive);
		m_HaveReceiveRoot.SetActive(i_type==MailType.HaveReceive);

		m_url = i_url;
		m_NowMailKey = i_key;
	}

	public void ClearMailDetail()
	{
		m_ContentText.text = string.Empty;
		
		m_mailType = MailType.None;
		m_WebPageRoot.SetActive(false);
		m_ReceiveRoot.SetActive(false);
		m_HaveReceiveRoot.SetActive(false);
		
		m_url = string.Empty;
		m_NowMailKey = -1;
	}

	public bool IsNowMail(int i_key)
	{
		return i_key==m_NowMailKey;
	}

	public void OnDelClick(GameObject i_go)
	{
		if(d_OnDelClick!=null)
		{
			// When no mail is selected, this passes -1.
			d_OnDelClick(m_NowMailKey);
		}
	}

	public void OnFunClick(GameObject i_go)
	{
		if(m_mailType == MailType.WebPage)
		{
			if(d_OnWebPageClick!=null)
			{
				d_OnWebPageClick(m_url);
			}
		}
		else if(m_mailType==MailType.Receive)
		{
			if(d_OnReceiveClick!=null)
			{
				d_OnReceiveClick(m_NowMailKey);
			}
		}
	}

	public void OnWriteClick(GameObject i_go)
	{
		// Plays sound 5 through the audio controller's instance field before opening the compose
		// panel.
		m_AudioContor.instance.PlaySound (5);
		m_WriteMail.OpenUI ();
	}
}
