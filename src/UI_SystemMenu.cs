/*
 * Settings menu that reflects music and sound state with a sliding switch and a ban mark, and
 * cycles the interface language. A language change is saved and sent to the game server. The
 * server's text is then appended to the localization table before listeners are notified.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_SystemMenu : UI_FloatMenu 
{
	public GameObject m_MusicButton;
	public GameObject m_SoundButton;
	public GameObject m_LangButton;
	public GameObject m_InquiryButton;
	public GameObject m_CreditButton;
	public GameObject m_HomePageButton;
	public GameObject m_FbPageButton;
	public GameObject m_GpPageButton;
	public Transform m_MusicSwitch;
	public GameObject m_MusicBan;
	public Transform m_SoundSwitch;
	public GameObject m_SoundBan;
	public bool m_IsMusicOn;
	public bool m_IsSoundOn;

	private List<string> languages = new List<string>{
		"zh-tw",
		"en",
		"jp"
	};

	public void SetMusicDisplay(bool i_isOn)
	{
		m_IsMusicOn = i_isOn;
		// The knob sits at x 26 when on and at -26 when off, and the ban mark shows only when off.
		m_MusicSwitch.localPosition = i_isOn?new Vector3(26f,0f,0f):new Vector3(-26f,0f,0f);
		m_MusicBan.SetActive(!i_isOn);
	}

	public void SetSoundDisplay(bool i_isOn)
	{
		m_IsSoundOn = i_isOn;
		m_SoundSwitch.localPosition = i_isOn?new Vector3(26f,0f,0f):new Vector3(-26f,0f,0f);
		m_SoundBan.SetActive(!i_isOn);
	}

	public void SetLangDisplay()
	{
		// A current language that is not in the list makes this method do nothing.
		if(languages.Contains(SystemSettings.SettingData.instance.language))
		{
			int index =languages.FindIndex(x=>x==SystemSettings.SettingData.instance.language);
			index++;
			// Any index past 1 wraps to 0, so the toggle moves zh-tw to en, and moves en or jp to
			// zh-tw.
			if(index>=languages.Count||index>1)
			{
				index=0;
			}
			SystemSettings.SettingData.instance.language = languages[index];
			MjSave.save();
			ZallaDexLogin.GameServer.SetLang(SystemSettings.SettingData.instance.language);
			ZallaDexLogin.GameServer.getLanguage(OnLanguageLoaded);
		}
	}

	public void OnLanguageLoaded(string error, string message)
	{
		// On error the text is not appended and no listener is called.
		if (error == null)
		{
			TextLocalization.Language.appendLanguage(message);
			if(SystemSettings.SettingData.instance.onLanguageUpdate!=null)
			{
				SystemSettings.SettingData.instance.onLanguageUpdate();
			}
		} 
	}
}
