/*
 * Plays, stops and sets the volume of two inspector-assigned groups of AudioSources, music and
 * sound effects, each picked by array index. Start applies the music and sfx volumes from
 * SystemSettings.SettingData.instance to every source in each group. PlayMusic stops the whole
 * music group first, so a track started through it replaces any other music in the group.
 */
using UnityEngine;

public class AudioContorl : MonoBehaviour
{
    public AudioContorl instance;
    public AudioSource[] m_Music;
    public AudioSource[] m_Sounds;
    AudioSource m_play;

    // Use this for initialization
    void Start()
    {
        instance = this;
		StatusAllMusic(SystemSettings.SettingData.instance.musicVolume);
		StatusAllSound(SystemSettings.SettingData.instance.sfxVolume);
    }



    public void PlaySound(int i_Name)
    {
        // i_Name is an index into m_Sounds; a value outside the array throws
        // IndexOutOfRangeException.
        m_Sounds[i_Name].Play();
    }
    public void StopSound(int i_Name)
    {
		m_Sounds [i_Name].Stop ();
    }
    public void PlayMusic(int i_Name)
    {
        StopAllMusic();
        m_Music[i_Name].Play();
    }
    public void StatusAllSound(float i_volume)
    {
        for (int i = 0; i < m_Sounds.Length; i++)
        {
            m_Sounds[i].volume = i_volume;
        }
    }

    public void StatusAllMusic(float i_volume)
    {
        for (int i = 0; i < m_Music.Length; i++)
        {
            m_Music[i].volume = i_volume;
        }
    }
    public void StopAllSound()
    {
        for (int i = 0; i < m_Sounds.Length; i++)
        {
            m_Sounds[i].Stop();
        }
    }
    public void StopAllMusic()
    {
        for (int i = 0; i < m_Music.Length; i++)
        {
            m_Music[i].Stop();
        }
    }

}
