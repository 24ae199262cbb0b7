/*
 * Shows a free-spin message for two seconds. OpenUI sets the count text and the machine picture
 * and starts the animation, and Update hides the object once the countdown passes zero.
 */
using UnityEngine;

public class UI_SpModeMessage : MonoBehaviour 
{
	public Texture[] m_Special;
	public UILabel m_Message;
	public UITexture m_SpTexture;
	public Animator m_Animator;

	private float m_NowTime = 0f;

	private void Update()
	{
		m_NowTime-=Time.deltaTime;

		if(m_NowTime<0)
		{
			this.gameObject.SetActive(false);
		}
	}
	
	public void OpenUI(int i_machine,int i_freecount)
	{
		m_NowTime = 2f;
		m_Message.text =i_freecount+TextLocalization.Language.text("freetext");
		m_SpTexture.mainTexture = m_Special[i_machine];
		this.gameObject.SetActive(true);
		m_Animator.PlayInFixedTime("FreeModeAnimation");
	}	
}
