// Stand-in for Master Audio (DarkTonic.MasterAudio), written for this project: the static sound and playlist calls the game
// makes. Nothing is played; the calls are recorded in MasterAudioStandIn (muted buses, muted playlists, sounds, last clip).
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio.StandIn;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        /// <summary>Plays a sound of the named group once; nothing to stop later. True when it was "played".</summary>
        public static bool PlaySoundAndForget(string sType, float volumePercentage = 1f)
        {
            return PlaySound(sType, volumePercentage) != null;
        }

        /// <summary>Plays a sound of the named group; the result's variation can be faded out or stopped. Null for no group name.</summary>
        public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1f)
        {
            if (string.IsNullOrEmpty(sType)) return null;
            MasterAudioStandIn.PlayedSounds.Add(sType);
            return new PlaySoundResult(new SoundGroupVariation(sType, volumePercentage));
        }

        /// <summary>Switches the playlist to the named clip.</summary>
        public static void TriggerPlaylistClip(string clipName)
        {
            MasterAudioStandIn.LastPlaylistClip = clipName;
        }

        public static void MuteBus(string busName) { MasterAudioStandIn.MutedBuses.Add(busName); }

        public static void UnmuteBus(string busName) { MasterAudioStandIn.MutedBuses.Remove(busName); }

        public static void MuteAllPlaylists() { MasterAudioStandIn.PlaylistsMuted = true; }

        public static void UnmuteAllPlaylists() { MasterAudioStandIn.PlaylistsMuted = false; }
    }

    /// <summary>What PlaySound answers: the variation that "plays" the sound.</summary>
    public class PlaySoundResult
    {
        public PlaySoundResult(SoundGroupVariation variation) { ActingVariation = variation; }
        public SoundGroupVariation ActingVariation { get; private set; }
    }

    /// <summary>One playing sound: it plays until faded out or stopped.</summary>
    public class SoundGroupVariation
    {
        public SoundGroupVariation(string soundGroupName, float volume)
        {
            SoundGroupName = soundGroupName;
            Volume = volume;
            IsPlaying = true;
        }

        public string SoundGroupName { get; private set; }
        public float Volume { get; private set; }
        public bool IsPlaying { get; private set; }

        /// <summary>Nothing fades: the volume drops to 0 and the sound ends at once.</summary>
        public void FadeOutNow(float fadeTime)
        {
            Volume = 0f;
            IsPlaying = false;
        }

        public void Stop() { IsPlaying = false; }
    }

    /// <summary>Marks a string field as the name of a sound group (an inspector drop-down in Unity).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SoundGroupAttribute : PropertyAttribute { }
}

namespace DarkTonic.MasterAudio.StandIn
{
    /// <summary>Stand-in only: what the game asked Master Audio to do. Tests read it and call Reset.</summary>
    public static class MasterAudioStandIn
    {
        public static HashSet<string> MutedBuses { get; } = new HashSet<string>();
        public static bool PlaylistsMuted { get; set; }
        public static string LastPlaylistClip { get; set; }
        /// <summary>Sound group names passed to PlaySound/PlaySoundAndForget, in order.</summary>
        public static List<string> PlayedSounds { get; } = new List<string>();

        public static void Reset()
        {
            MutedBuses.Clear();
            PlaylistsMuted = false;
            LastPlaylistClip = null;
            PlayedSounds.Clear();
        }
    }
}
