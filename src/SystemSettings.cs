using System;
using DarkTonic.MasterAudio;

namespace SystemSettings
{
	/// <summary>The player's settings; MjSave keeps them.</summary>
	public class SettingData
	{
		public static SettingData instance = new SettingData();

		public string language = "en";
		public float musicVolume = 1f;
		public float sfxVolume = 1f;
		/// <summary>The game speed, 1 to 3.</summary>
		public float sensitivity = 1f;
		public Action onLanguageUpdate;
	}

	public static class SoundSettings
	{
		/// <summary>Applies the music and sound volumes to the audio system.</summary>
		public static void updateVolume()
		{
			MasterAudio.PlaylistMasterVolume = SettingData.instance.musicVolume;
			MasterAudio.MasterVolumeLevel = SettingData.instance.sfxVolume;
		}
	}
}
