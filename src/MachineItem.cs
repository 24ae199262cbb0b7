/*
 * Shows one machine entry in one of three states, toggling the lock and close overlays. On click
 * it reports its stored index and state to the callback passed in SetItem.
 */
using UnityEngine;
using System;

public class MachineItem : MonoBehaviour
{	
	/// <summary>
	/// 內容
	///  - 主機圖標
	///  - 解鎖遮罩
	///  - 鎖定遮罩
	///  - 主機等級
	/// </summary>
	public GameObject m_LockRoot;
	public GameObject m_CloseRoot;
	public UILabel m_level;

	private int m_index;
	
	private MachineState m_state;

	/// <summary>
	/// 指定單一項目資料內容、註冊監聽
	/// </summary>
	/// <param name="i_index">I_index.</param>
	/// <param name="i_level">I_level.</param>
	/// <param name="i_state">I_state.</param>
	/// <param name="i_callback">I_callback.</param>
	public void SetItem(int i_index, int i_level, MachineState i_state, Action<int, MachineState> i_callback)
	{
		m_index = i_index;
		m_state = i_state;
		
		m_level.text = i_level.ToString();
		
		// UnLock hides both overlays, Lock shows only m_LockRoot, and Close shows only
		// m_CloseRoot. Any other state leaves the overlays as they were.
		if(i_state == MachineState.UnLock)
		{
			m_LockRoot.SetActive(false);
			m_CloseRoot.SetActive(false);
		}else if(i_state == MachineState.Lock){
			m_LockRoot.SetActive(true);
			m_CloseRoot.SetActive(false);
		}else if(i_state == MachineState.Close){
			m_LockRoot.SetActive(false);
			m_CloseRoot.SetActive(true);
		}
	
		d_OnItemClick = i_callback;
		
		// Registering in SetItem replaces the previous handler, so refilling the item does not
		// stack clicks.
		UIEventListener.Get(gameObject).onClick = OnItemClick;
	}
	
	private Action<int, MachineState> d_OnItemClick;
	
	/// <summary>
	/// 按下項目
	/// </summary>
	/// <param name="i_go">I_go.</param>
	private void OnItemClick(GameObject i_go)
	{
		if(d_OnItemClick != null)
		{
			d_OnItemClick(m_index, m_state);
		}
	}
}
