using UnityEngine;
using System;

public class MissionItem : MonoBehaviour
{
	/// <summary>
	/// 內容
	///  - 機檯主題
	///  - 達成條件
	///  - 獎勵類型(圖標)
	///  - 領獎按鈕
	///  - 獎勵金額
	///  - 按鈕反灰
	/// </summary>
	public UISprite m_Machine;
	public UILabel m_Condition;
	public UISprite m_RewardIcon;
	public UILabel m_RewardValue;
	public GameObject m_OnDisplay;
    public GameObject m_OffDisplay;
	public GameObject m_ReceiveButton;

	private bool m_isComplete;
	
	private string m_key;
	
	private Action<bool, string> d_OnReceiveClick;

	/// <summary>
	/// 初始化註冊領獎按鈕監聽
	/// </summary>
	/// <param name="i_callBack">I_call back.</param>
	public void Init(Action<bool, string> i_callBack)
	{
		UIEventListener.Get(m_ReceiveButton).onClick = OnReceiveClick;
		
		d_OnReceiveClick = i_callBack;
	}
	
	/// <summary>
	/// 指定單一項目資料內容
	/// </summary>
	/// <param name="i_machine">I_machine.</param>
	/// <param name="i_condition">I_condition.</param>
	/// <param name="i_rewardType">I_reward type.</param>
	/// <param name="i_rewardValue">I_reward value.</param>
	/// <param name="i_isComplete">I_is complete.</param>
	/// <param name="i_key">I_key.</param>
	public void SetItem(int i_machine, string i_condition, RewardType i_rewardType, int i_rewardValue, bool i_isComplete, string i_key)
	{
		gameObject.SetActive(true);
		
		SetMachineTopic(i_machine);
		
		m_Condition.text 		= i_condition;
		
		SetRewardIcon(i_rewardType);
		
		m_RewardValue.text		= i_rewardValue.ToString();
		
		SetButtonDisplay(i_isComplete);
		
		m_isComplete = i_isComplete;
		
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
	/// 設定機主題
	/// </summary>
	/// <param name="i_machine">I_machine.</param>
	private void SetMachineTopic(int i_machine)
	{
		// The sprite name is built from the machine number, so every machine needs a matching
		// "Txt_" sprite.
		m_Machine.spriteName = "Txt_" + i_machine.ToString();
	}
	
	/// <summary>
	/// 設定獎勵圖示
	/// </summary>
	/// <param name="i_rewardType">I_reward type.</param>
	private void SetRewardIcon(RewardType i_rewardType)
	{
		// An unlisted reward type keeps the previous icon, which can be stale on a reused row.
		if( i_rewardType == RewardType.Coin)
		{
            m_RewardIcon.spriteName = "Alto_Coin";
		}
		else if( i_rewardType == RewardType.Stone)
		{
            m_RewardIcon.spriteName = "Alto_Gem";
		}
        else if( i_rewardType == RewardType.Exp)
		{
            m_RewardIcon.spriteName = "EXP_Icon";
		}

        // Resizes the widget to the new sprite, since the three icons may differ in size.
        m_RewardIcon.MakePixelPerfect();

	}
	
    private void SetButtonDisplay(bool i_isComplete)
    {
		// The on and off displays are always opposite, showing whether the reward can be taken.
		m_OnDisplay.SetActive(i_isComplete);
        m_OffDisplay.SetActive(!i_isComplete);
	}
	
	/// <summary>
	/// 按下領獎按鈕
	/// </summary>
	/// <param name="i_go">I_go.</param>
	private void OnReceiveClick(GameObject i_go)
	{
		if(d_OnReceiveClick != null)
		{
			// The click fires whether or not the mission is complete; completion is passed so the
			// receiver can refuse.
			d_OnReceiveClick(m_isComplete, m_key);
		}
	}
}
