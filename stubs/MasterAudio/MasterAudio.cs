// Stand-in for DarkTonic's Master Audio plug-in: it records and logs the sound or playlist asked
// for.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public static class MasterAudio
	{
		public static string lastSound;
		public static string playlist;
		public static float MasterVolumeLevel = 1f;
		public static float PlaylistMasterVolume = 1f;

		public static void PlaySoundAndForget(string soundGroupName)
		{
			lastSound = soundGroupName;
			Debug.Log("[MasterAudio] sound " + soundGroupName);
		}

		public static void ChangePlaylistByName(string playlistName, bool playFirstClip)
		{
			playlist = playlistName;
			Debug.Log("[MasterAudio] playlist " + playlistName);
		}
	}
}
