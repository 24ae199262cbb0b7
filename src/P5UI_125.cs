using UnityEngine;

/// <summary>The player's title plate: the title's word on its background.</summary>
public class P5UI_125 : MonoBehaviour
{
	public UISprite m_TitleBack;
	public UISprite m_TitleWord;

	public void ChangeTitle(string i_titleId)
	{
		m_TitleWord.spriteName = i_titleId;
		m_TitleBack.spriteName = MjConfig.Instance.titleBack[i_titleId];
		MjSave.instance.playerTitle = i_titleId;
	}
}
