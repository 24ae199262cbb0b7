/*
 * Shows one entry of a daily list: Setup fills the index, icon sprite name, count and check mark
 * together, and SetCheck later toggles only the check mark.
 */
using UnityEngine;
 
public class DailyItem : MonoBehaviour
{
    public UISprite m_Icon;
    public UILabel m_Index;
    public UILabel m_Count;
    public GameObject m_Check;
    public void Setup(int i_idx, string i_icon, int i_Count, bool i_IsCheck)
    {
        this.m_Index.text = i_idx.ToString();
        this.m_Icon.spriteName = i_icon;
        this.m_Count.text = i_Count.ToString();
        this.m_Check.SetActive(i_IsCheck);
    }
    public void SetCheck(bool i_IsCheck)
    {
        this.m_Check.SetActive(i_IsCheck);
    }
}
