/*
 * Counts down 1.8 seconds from OpenUI, playing sounds at two points and hiding the object when
 * time runs out.
 */
using UnityEngine;

public class UI_LevelUP : MonoBehaviour 
{
	//Controller
	public AudioContorl m_AudioContorl;
	public Animator m_Animator;

	private float m_NowTime = 0f;

	private void Update()
	{
		m_NowTime-=Time.deltaTime;
	
		if(m_NowTime<0)
		{
			this.gameObject.SetActive(false);
		}

		// Fires on every frame whose remaining time lands inside this window.
		if(m_NowTime<0.37f&&m_NowTime>=0.33f)
		{
			m_AudioContorl.PlaySound(12);
		}

		if(m_NowTime<1.55f&&m_NowTime>=1.5f)
		{
			m_AudioContorl.PlaySound(9);
		}
	}
	
	public void OpenUI()
	{
		m_NowTime = 1.8f;
		this.gameObject.SetActive(true);
		m_Animator.PlayInFixedTime("LevelUPAnimation");
	}	
}
