/*
 * Message board with a text input. Init binds the send button to a caller callback that receives
 * the typed text, and Start writes a localized greeting wrapped in red markup.
 */
using System;
using UnityEngine;

public class UI_InquaryMenu : UI_FloatMenu
{
	public UITextList m_TextBoard;
	public UIInput m_Input;
	public GameObject m_SendButton;
	
	private Action<string> d_OnSendClick;
	
	private void Start()
	{
		WriteMessage("[FF0000]"+TextLocalization.Language.text("bugreportGreet")+"[-]");
	}
	
	public void Init(Action<string> i_callback)
	{
		base.Init();
		UIEventListener.Get(m_SendButton).onClick = new UIEventListener.VoidDelegate(OnSendClick);
		d_OnSendClick = i_callback;
	}
	
	public void WriteMessage(string i_text)
	{
		m_TextBoard.Add(i_text);
	}
	
	private void OnSendClick(GameObject i_go)
	{
		if(d_OnSendClick!=null)
		{
			d_OnSendClick.Invoke(m_Input.value);
		}
		// The input is cleared after each click, even when no callback is set.
		m_Input.value = string.Empty;
	}
}
