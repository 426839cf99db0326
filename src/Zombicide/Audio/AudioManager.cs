/*
 * Holds the player's music and sound-effect switches, applying each through MasterAudio and saving
 * it to PlayerPrefs as 1 or 0. Initialize, run by Zenject at startup, reads the saved values back
 * through the same setters, so muting is applied as soon as the game starts.
 */
using DarkTonic.MasterAudio;
using System;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Audio
{
	public class AudioManager : IInitializable
	{
		/// <summary>
		/// Only this bus is muted by the sound switch; sounds routed to other buses keep playing.
		/// </summary>
		private const string SOUND_EFFECTS_BUS_NAME = "UI";
		private const string SOUND_OPTION_PLAYER_PREF_ID = "sound";
		private const string MUSIC_OPTION_PLAYER_PREF_ID = "music";

		/// <summary>
		/// Backing fields are set only through the properties, so the stored flag, the mute state
		/// and PlayerPrefs stay in step.
		/// </summary>
		private bool musicEnabled;
		private bool soundsEnabled;

        public bool MusicEnabled
		{
			get => musicEnabled;

			set
            {
				musicEnabled = value;
				// Music switching mutes or unmutes every playlist, not a single bus.
				if(musicEnabled)
				{
					MasterAudio.UnmuteAllPlaylists();
				}
				else
                {
					MasterAudio.MuteAllPlaylists();
				}

				// PlayerPrefs.SetInt alone does not flush to disk; the value is written whenever
				// PlayerPrefs is next saved.
				PlayerPrefs.SetInt(MUSIC_OPTION_PLAYER_PREF_ID, Convert.ToInt32(value));
			}
		}

		public bool SoundsEnabled
        {
			get => soundsEnabled;
			set
			{
				soundsEnabled = value;
				if (soundsEnabled)
				{
					MasterAudio.UnmuteBus(SOUND_EFFECTS_BUS_NAME);
				}
				else
				{
					MasterAudio.MuteBus(SOUND_EFFECTS_BUS_NAME);
				}


				PlayerPrefs.SetInt(SOUND_OPTION_PLAYER_PREF_ID, Convert.ToInt32(value));
			}
		}

        public void Initialize()
        {
			// A missing key counts as enabled; example: first launch with no "sound" key gives
			// true, and a stored 0 gives false.
			SoundsEnabled = !PlayerPrefs.HasKey(SOUND_OPTION_PLAYER_PREF_ID) || 0 != PlayerPrefs.GetInt(SOUND_OPTION_PLAYER_PREF_ID);
			MusicEnabled = !PlayerPrefs.HasKey(MUSIC_OPTION_PLAYER_PREF_ID) || 0 != PlayerPrefs.GetInt(MUSIC_OPTION_PLAYER_PREF_ID);
		}
    }
}
