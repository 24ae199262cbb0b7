using UnityEngine;
using System;

/**** Coin 成長畫面 ****/
public class UI_CheckWin : UI_FloatMenu
{
	/// <summary>
	/// 內容
	///  - Bing 中獎圖標
	///  - Super 中獎圖標
	///  - Mega 中獎圖標
	///  - Jackpot! 中獎圖標
	///  - 獎金
	///  - 分享給 FB 朋友按鈕
	///  - 中獎音效
	/// </summary>
	public GameObject[] m_WinTexture;
	public Animator m_WinLevelAnimator;
	public SpriteNumber m_PointUI;
	public GameObject m_ShareButton;
	public AudioContorl m_AudioContorl;
	private int m_winPoint;
	private int m_count;
	private float m_Elapsed;
	private int m_winlevel;  // 0:bing  1: super  2: mage
	private bool m_playsound;

	/// <summary>
	/// 累加顯示獎金，累加完成時播放音效
	/// </summary>
	void Update()
	{
		// The counter runs up until it reaches the total, then plays the sound once.
		if(m_count < m_winPoint && m_playsound == false)
		{
			m_Elapsed += Time.deltaTime * 10;
			// Speed grows each frame and the step scales with the total, so about 157 steps cover
			// any win.
			m_count += (int)m_Elapsed * Mathf.Max(1, m_winPoint/157); // 破萬不好看
		}else if(m_count >= m_winPoint && m_playsound == false){
			
			m_playsound = true;
			// Clamps any overshoot from the last step to the exact total.
			m_count = m_winPoint;
			// 停止就播
			if(m_winlevel == 3)
			{
				m_AudioContorl.instance.PlaySound(8);
			}else{
				m_AudioContorl.instance.PlaySound(12);
			}
		}
		
		m_PointUI.SetNumber(m_count);
	}
	
	/// <summary>
	/// 初始化註冊分享鈕監聽
	/// </summary>
	/// <param name="i_callback">I_callback.</param>
	public void Init(Action<long> i_callback)
	{
		base.Init();
		
		UIEventListener.Get(m_ShareButton).onClick = OnShareClick;

		d_OnShareClick = i_callback;
	}
	
	/// <summary>
	/// 開啟 UI 指定資料內容並啟動 UI
	/// </summary>
	/// <param name="i_winLevel">I_win level.</param>
	/// <param name="i_point">I_point.</param>
	public void OpenUI(int i_winLevel, long i_point)
	{
		for(int i=0; i<m_WinTexture.Length; i++)
		{
			m_WinTexture[i].SetActive(false);
		}
		
		gameObject.SetActive(true);
		
		if( i_winLevel == 0)
		{
			m_WinLevelAnimator.PlayInFixedTime("BingWinAnimation");
			m_AudioContorl.instance.PlaySound(9);
		}else if( i_winLevel == 1)
		{
			m_WinLevelAnimator.PlayInFixedTime("SuperWinAnimation");
			m_AudioContorl.instance.PlaySound(10);
		}else if( i_winLevel == 2)
		{
			m_WinLevelAnimator.PlayInFixedTime("MegaWinAnimation");
			m_AudioContorl.instance.PlaySound(11);
		}else{
			m_WinLevelAnimator.PlayInFixedTime("JackPotAnimation");
		}
		
		m_count			= 0;
		m_Elapsed	= 0;
		// Cast to int; points above the int range wrap.
		m_winPoint 	= (int)i_point;
		m_winlevel 	= i_winLevel;
		m_playsound = false;
		
		m_PointUI.SetNumber(0);
	}
	
	private Action<long> d_OnShareClick;
	
	/// <summary>
	/// 按下分享給朋友按鈕
	/// </summary>
	/// <param name="i_go">I_go.</param>
	private void OnShareClick(GameObject i_go)
	{
		// Hides before sharing; the share receives the win level, not the amount.
		gameObject.SetActive(false);
		if(d_OnShareClick != null)
			d_OnShareClick(m_winlevel);
	}
}
