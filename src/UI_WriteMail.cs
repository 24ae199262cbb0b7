/*
 * Mail compose panel. The id overload opens it with the receiver field prefilled and then calls
 * FixID on the send component.
 */
using UnityEngine;

public class UI_WriteMail : MonoBehaviour 
{
	public SendMail m_SendMail;

	public void OpenUI()
	{
		this.gameObject.SetActive(true);
	}
	
	public void CloseUI()
	{
		this.gameObject.SetActive(false);
	}

	public void OpenUI(string i_id)
	{
		//import id
		this.gameObject.SetActive(true);
		m_SendMail.receiverID.value = i_id;
		m_SendMail.FixID();
	}
}
