using UnityEngine;

/// <summary>One wallpaper in the wallpaper carousel.</summary>
public class DeskItem : MonoBehaviour
{
	public UISprite m_Icon;
	public UILabel m_Name;
	public GameObject m_Select;

	string m_Key;

	public void Setup(string i_key, bool i_select)
	{
		m_Key = i_key;
		m_Icon.spriteName = i_key;
		SetSelect(i_select);
	}

	/// <summary>Shows the item's name in the current language.</summary>
	public void Init()
	{
		m_Name.text = TextLocalization.Language.text(m_Key);
	}

	public void SetSelect(bool i_select)
	{
		m_Select.SetActive(i_select);
	}

	public string GetKeyText()
	{
		return m_Key;
	}
}
