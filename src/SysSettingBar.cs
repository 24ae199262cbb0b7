/*
 * A sliding settings bar with toggles for music, sound effects, game speed and language. A
 * four-state machine in m_State records whether the panel is closed, opening, open or closing.
 * Click handlers only change that state, and Update moves m_MovePanel between m_ClosePos and
 * m_OpenPos over m_MaxTime seconds. The back-wall button is shown while the bar opens or is open,
 * and clicking it closes the bar. Each setting change writes to SettingData, updates its label and
 * saves through MjSave; a language change also reloads texts from the server and raises
 * onLanguageUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

public class SysSettingBar : MonoBehaviour {
    public enum MoveState
    {
        CloseStop,
        OpenMove,
        OpenStop,
        CloseMove
    }

    /// <summary>
    /// Slide progress in seconds, from 0 when closed to m_MaxTime when open; it counts up while
    /// opening and down while closing.
    /// </summary>
    public float m_NowTime;
    public float m_MaxTime;

    public MoveState m_State;

    public Vector3 m_OpenPos;
    public Vector3 m_ClosePos;

    public Transform m_MovePanel;
    public UISprite m_Arrow;
    public GameObject m_fuctionGroup;
    public GameObject m_SettingButton;
    public GameObject m_BackWallButton;

    public GameObject m_MusicButton;
    public GameObject m_SoundButton;
    public GameObject m_SpeedButton;
    public GameObject m_LanguageButton;
    public GameObject m_ExitButton;

    public UILabel m_musicSwitch;
    public UILabel m_soundSwitch;
    public UILabel m_speedValue;

    /// <summary>
    /// The order in which OnLanguageClick cycles; it matches the atlas indices that LocalizedSprite
    /// uses.
    /// </summary>
    List<string> languages = new List<string>()
    {
        "zh-tw", "en", "jp"
    };

	void Start () {
        m_MovePanel.localPosition = m_ClosePos;
        m_State = MoveState.CloseStop;
        m_NowTime = 0;
        m_Arrow.flip = UIBasicSprite.Flip.Nothing;
        m_fuctionGroup.SetActive(false);
        m_BackWallButton.SetActive(false);

        // The setting button and the arrow share one handler, so either one toggles the bar.
        UIEventListener.Get(m_SettingButton).onClick = this.OnSettingClick;
        UIEventListener.Get(m_Arrow.gameObject).onClick = OnSettingClick;
        UIEventListener.Get(m_BackWallButton).onClick = this.OnBackWallClick;
        m_MusicButton.AddComponent<ButtonGeneric>().Setup(new EventDelegate(OnMusicClick), "Click");
        m_SoundButton.AddComponent<ButtonGeneric>().Setup(new EventDelegate(OnSoundClick), "Click");
        m_SpeedButton.AddComponent<ButtonGeneric>().Setup(new EventDelegate(OnSpeedClick), "Click");
        m_LanguageButton.AddComponent<ButtonGeneric>().Setup(new EventDelegate(OnLanguageClick), "Click");
        UIEventListener.Get(m_ExitButton).onClick = this.OnExitClick;
	}
	
	// Update is called once per frame
	void Update () {
	    if(m_State == MoveState.OpenMove)
        {
            // Unscaled time keeps the slide running even when Time.timeScale is 0.
            m_NowTime += Time.unscaledDeltaTime;
            // With m_MaxTime 0.5, after 0.2 s t is 0.4, and the panel sits 40 percent of the way
            // to m_OpenPos.
            float t = m_NowTime / m_MaxTime;

            // Snaps to the open position and clamps the timer, so a later close starts from
            // exactly m_MaxTime.
            if (m_NowTime > m_MaxTime)
            {
                m_MovePanel.localPosition = m_OpenPos;
                m_State = MoveState.OpenStop;
                m_NowTime = m_MaxTime;
            }
            else
            {
                m_MovePanel.localPosition = Vector3.Lerp(m_ClosePos, m_OpenPos, t);
            }

        }
        else if(m_State == MoveState.CloseMove)
        {
            // Counting down from the current m_NowTime means a close started mid-opening retraces
            // only the distance already travelled.
            m_NowTime -= Time.unscaledDeltaTime;
            float t = m_NowTime / m_MaxTime;

            if (m_NowTime < 0)
            {
                m_MovePanel.localPosition = m_ClosePos;
                m_State = MoveState.CloseStop;
                m_NowTime = 0;
                // The function buttons are hidden only once the panel is fully closed, so they
                // stay visible while it slides away.
                m_fuctionGroup.SetActive(false);
                m_BackWallButton.SetActive(false);
            }
            else
            {
                m_MovePanel.localPosition = Vector3.Lerp(m_ClosePos, m_OpenPos, t);
            }
        }
	}

    public void SetMusicSwitch(string i_text)
    {
        m_musicSwitch.text = i_text;
    }

    public void SetSoundSwitch(string i_text)
    {
        m_soundSwitch.text = i_text;
    }

    public void SetSpeedValue(string i_text)
    {
        m_speedValue.text = i_text;
    }

    void OnSettingClick(GameObject i_Go)
    {
        if (m_State == MoveState.CloseStop)
        {
            // Labels are refreshed from the settings only when opening from fully closed;
            // reversing a close keeps the group active and its labels as they were.
            m_musicSwitch.text = SystemSettings.SettingData.instance.musicVolume == 0 ? "OFF" : "ON";
            m_soundSwitch.text = SystemSettings.SettingData.instance.sfxVolume == 0 ? "OFF" : "ON";
            m_speedValue.text = ((int)SystemSettings.SettingData.instance.sensitivity).ToString();

            m_fuctionGroup.SetActive(true);
            m_BackWallButton.SetActive(true);
            m_State = MoveState.OpenMove;
            m_Arrow.flip = UIBasicSprite.Flip.Vertically;

        }
        else if (m_State == MoveState.CloseMove)
        {
            m_BackWallButton.SetActive(true);
            m_State = MoveState.OpenMove;
            m_Arrow.flip = UIBasicSprite.Flip.Vertically;

        }
        else if (m_State == MoveState.OpenMove || m_State == MoveState.OpenStop)
        {
            m_BackWallButton.SetActive(false);
            m_State = MoveState.CloseMove;
            m_Arrow.flip = UIBasicSprite.Flip.Nothing;
        }
    }

    void OnBackWallClick(GameObject i_Go)
    {
        m_State = MoveState.CloseMove;
        m_Arrow.flip = UIBasicSprite.Flip.Nothing;
        m_BackWallButton.SetActive(false);
    }

    void OnMusicClick()
    {
        // Any non-zero volume switches to 0, and 0 switches to 1; for example, 0.5 becomes 0 and
        // then 1.
        SystemSettings.SettingData.instance.musicVolume = SystemSettings.SettingData.instance.musicVolume == 0 ? 1 : 0;
        m_musicSwitch.text = SystemSettings.SettingData.instance.musicVolume == 0 ? "OFF" : "ON";
        SystemSettings.SoundSettings.updateVolume();
        MjSave.save();
    }
    void OnSoundClick()
    {
        SystemSettings.SettingData.instance.sfxVolume = SystemSettings.SettingData.instance.sfxVolume == 0 ? 1 : 0;
        m_soundSwitch.text = SystemSettings.SettingData.instance.sfxVolume == 0 ? "OFF" : "ON";
        SystemSettings.SoundSettings.updateVolume();
        MjSave.save();
    }
    void OnSpeedClick()
    {

        // Cycles 1, 2, 3 and back to 1. Any value below 2, including a fraction such as 1.5, goes
        // to 2, and 2.5 goes to 3.
        if (SystemSettings.SettingData.instance.sensitivity >= 3)
        {
            SystemSettings.SettingData.instance.sensitivity = 1;
        }
        else if (SystemSettings.SettingData.instance.sensitivity >= 2)
        {
            SystemSettings.SettingData.instance.sensitivity = 3;
        }
        else
        {
            SystemSettings.SettingData.instance.sensitivity = 2;
        }
        
        // The label shows the value truncated to an integer.
        m_speedValue.text = ((int)SystemSettings.SettingData.instance.sensitivity).ToString();
        MjSave.SetGameSpeed(SystemSettings.SettingData.instance.sensitivity);
        MjSave.save();
    }

    void OnLanguageClick()
    {
        // If the current language is not in the list, the click has no effect.
        if (languages.Contains(SystemSettings.SettingData.instance.language))
        {
            int lang = languages.FindIndex(x => x == SystemSettings.SettingData.instance.language);
            lang++;
            // Wraps from jp back to zh-tw.
            if (lang >= languages.Count)
            {
                lang = 0;
            }
            chooseLanguage(languages[lang]);
        }
    }

    public void chooseLanguage(string i_lang)
    {
        // The choice is saved and sent to the server before the new texts are fetched; visuals
        // change only in OnLanguageLoaded.
        SystemSettings.SettingData.instance.language = i_lang;
        MjSave.save();
        ZallaDexLogin.GameServer.SetLang(SystemSettings.SettingData.instance.language);
        ZallaDexLogin.GameServer.getLanguage(OnLanguageLoaded);
    }

    void OnLanguageLoaded(string error, string message)
    {
        if (error == null)
        {
            // New texts are merged first, so listeners of onLanguageUpdate, such as
            // LocalizedSprite, read the new language. On an error the saved language has already
            // changed, but no listener is told.
            TextLocalization.Language.appendLanguage(message);
            if (SystemSettings.SettingData.instance.onLanguageUpdate != null)
            {
                SystemSettings.SettingData.instance.onLanguageUpdate();
            }
        }
    }

    void OnExitClick(GameObject i_Go)
    {
        // Only logs; no exit action is taken here.
        Debug.Log("OnExitClick");
    }
}
