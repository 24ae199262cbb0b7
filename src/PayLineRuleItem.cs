using UnityEngine;

/// <summary>
/// Holds only references filled in the scene; it has no logic.
/// </summary>
public class PayLineRuleItem : MonoBehaviour
{
	/// <summary>
	/// 內容
	///  - 圖標使用次數
	///  - 獎金倍率
	/// </summary>
	public UILabel m_Index;
	public UISprite[] m_dot;
}
