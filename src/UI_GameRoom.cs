/*
 * Room selection menu that shows a machine-specific title sprite when opened.
 */
using UnityEngine;

public class UI_GameRoom : UI_FloatMenu 
{
	public UISprite m_Topic;

	public GameRoomItem[] m_Item;

	public void OpenUI(int i_machine)
	{
		base.OpenUI ();
		SetTopic(i_machine);
	}

	public void SetTopic(int i_machine)
	{
		if(SystemSettings.SettingData.instance.language=="en")
		{
			// Sprite names are 1-based: machine 0 uses Alto_Topic_1_EN in English and Alto_Topic_1
			// in any other language.
			m_Topic.spriteName = "Alto_Topic_"+(i_machine+1)+"_EN";
		}
		else
		{
			m_Topic.spriteName = "Alto_Topic_"+(i_machine+1);
		}
	}
}
