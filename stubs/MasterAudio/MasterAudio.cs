// Stand-in for Master Audio (DarkTonic.MasterAudio), written for this project: the static sound and playlist calls the game
// makes. Nothing is played; MasterAudioStandIn keeps the muted buses and whether the playlists are muted.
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
            return new PlaySoundResult(new SoundGroupVariation());
        }

        /// <summary>Switches the playlist to the named clip (no playlist plays here).</summary>
        public static void TriggerPlaylistClip(string clipName) { }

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

    /// <summary>One playing sound; nothing plays here, so fading out and stopping have nothing to do.</summary>
    public class SoundGroupVariation
    {
        public void FadeOutNow(float fadeTime) { }

        public void Stop() { }
    }

    /// <summary>Marks a string field as the name of a sound group (an inspector drop-down in Unity).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SoundGroupAttribute : PropertyAttribute { }
}

namespace DarkTonic.MasterAudio.StandIn
{
    /// <summary>Stand-in only: the buses and playlists the game muted. Tests read it and call Reset.</summary>
    public static class MasterAudioStandIn
    {
        public static HashSet<string> MutedBuses { get; } = new HashSet<string>();
        public static bool PlaylistsMuted { get; set; }

        public static void Reset()
        {
            MutedBuses.Clear();
            PlaylistsMuted = false;
        }
    }
}
