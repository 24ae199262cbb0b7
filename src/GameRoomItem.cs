using UnityEngine;
using System;

public class GameRoomItem : MonoBehaviour
{	
	/// <summary>
	/// 內容
	///  - 房間包含返還 %
	///  - 房間最低投注
	///  - 房間最高投注
	///  - 房間等級需求
	///  - 房間鎖入口
	///  - 房間解鎖入口
	///  - 推薦卡
	///  - 房間按鈕
	/// </summary>
	public UILabel m_Pay;
	public UILabel m_MiniBet;
	public UILabel m_MaxBet;
	public UILabel m_ReqLevel;
	public GameObject m_UnlockRoot;
	public GameObject m_LockRoot;
	public GameObject m_Recommend;
	public GameObject m_RoomButton;

	private int m_Machine;
	/// <summary>
	/// Public and never set by SetItem, so the room level comes from the scene setup.
	/// </summary>
	public int m_RoomLevel;
	
	private bool m_isLock;

	/// <summary>
	/// 初始化註冊主機按鈕監聽
	/// </summary>
	/// <param name="i_callback">I_callback.</param>
	public void Init(Action<int, int, bool> i_callback)
	{
		UIEventListener.Get(m_RoomButton).onClick = OnRoomClick;
		
		d_OnRoomClick = i_callback;
	}
	
	public Action<int, int, bool> d_OnRoomClick;

	/// <summary>
	/// 指定單一項目資料內容
	/// </summary>
	/// <param name="i_pay">返還值</param>
	/// <param name="i_mini">最小壓注</param>
	/// <param name="i_max">最大壓注</param>
	/// <param name="i_level">要求等級</param>
	/// <param name="i_isLock">是否上鎖</param>
	/// <param name="i_isRecommend">是否推薦</param>
	/// <param name="i_machine">遊戲主機號碼</param>
	public void SetItem(string i_pay, string i_mini, string i_max, int i_level, bool i_isLock, bool i_isRecommend, int i_machine)
	{
		m_Pay.text			= "$ " + i_pay;
		m_MiniBet.text		= "$ " + i_mini;
		m_MaxBet.text		= "$ " + i_max;
		// The level text is fixed English, not localized, and ends with "or" to lead into the next
		// label.
		m_ReqLevel.text		= "Level " + i_level.ToString() + " or";
		
		// Lock state is kept in a field so the click reports what is currently shown.
		SetLockState(i_isLock);
		
		m_Recommend.SetActive(i_isRecommend);
		
		m_Machine = i_machine;
	}
	
	
	/// <summary>
	/// 設定鎖上狀態
	/// </summary>
	/// <param name="i_isLock">是否上鎖</param>
	public void SetLockState(bool i_isLock)
	{
		m_isLock = i_isLock;
		// Exactly one of the locked and unlocked roots is visible at a time.
		m_UnlockRoot.SetActive(!i_isLock);
		m_LockRoot.SetActive(i_isLock);
	}
	
	/// <summary>
	/// 按下按鈕
	/// </summary>
	/// <param name="i_go">I_go.</param>
	private void OnRoomClick(GameObject i_go)
	{
		if(d_OnRoomClick != null)
		{
			// A locked room still fires the callback; the receiver decides what a locked click
			// does.
			d_OnRoomClick(m_Machine, m_RoomLevel, m_isLock);
		}
	}
}
