using UnityEngine;

/**** 浮動訊息 ****/
public class UI_FloatMessage : MonoBehaviour
{
	/// <summary>
	/// 內容
	///  - 單一實體
	///  - 畫面
	///  - 資訊內容
	///  - 漸出動畫
	///  - 漸出時間
	///  - 目前時間
	/// </summary>
	public static UI_FloatMessage instance;
	public UIPanel m_Panel;
	public UILabel m_Message;
	public AnimationCurve m_Curve;
	public float m_MaxTime;
	public float m_NowTime;

	/// <summary>
	/// 初始化
	/// </summary>
	public void Init()
	{
		// Must run before OpenUI, which reads the static instance.
		instance = this;
	}
	
	/// <summary>
	/// 跑漸出動畫
	/// </summary>
	void Update()
	{
		m_NowTime -= Time.deltaTime;
		if(m_NowTime < 0)
		{
			gameObject.SetActive(false);
		}else{
			// Curve input runs from 1 down to 0 as time drains, so its left end is the fully faded
			// state.
			m_Panel.alpha = m_Curve.Evaluate(m_NowTime/m_MaxTime);
		}
	}
	
	/// <summary>
	/// 開啟 UI 並重置漸出時間
	/// </summary>
	/// <param name="i_message">I_message.</param>
	public static void OpenUI(string i_message)
	{
		instance.m_Message.text = i_message;
		// Reopening during a fade restarts the full fade time.
		instance.m_NowTime = instance.m_MaxTime;
		instance.gameObject.SetActive(true);
	}
}
