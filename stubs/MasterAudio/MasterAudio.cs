// Stand-in for Master Audio (DarkTonic.MasterAudio): the static sound and playlist calls the game
// makes. Nothing is played; MasterAudioStandIn keeps the muted buses and whether the playlists are muted.
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio.StandIn;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static bool PlaySoundAndForget(string sType, float volumePercentage = 1f)
        {
            return PlaySound(sType, volumePercentage) != null;
        }

        // null for no group name
        public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1f)
        {
            if (string.IsNullOrEmpty(sType)) return null;
            return new PlaySoundResult(new SoundGroupVariation());
        }

        public static void TriggerPlaylistClip(string clipName) { }

        public static void MuteBus(string busName) { MasterAudioStandIn.MutedBuses.Add(busName); }

        public static void UnmuteBus(string busName) { MasterAudioStandIn.MutedBuses.Remove(busName); }

        public static void MuteAllPlaylists() { MasterAudioStandIn.PlaylistsMuted = true; }

        public static void UnmuteAllPlaylists() { MasterAudioStandIn.PlaylistsMuted = false; }
    }

    public class PlaySoundResult
    {
        public PlaySoundResult(SoundGroupVariation variation) { ActingVariation = variation; }
        public SoundGroupVariation ActingVariation { get; private set; }
    }

    public class SoundGroupVariation
    {
        public void FadeOutNow(float fadeTime) { }

        public void Stop() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SoundGroupAttribute : PropertyAttribute { }
}

namespace DarkTonic.MasterAudio.StandIn
{
    // stand-in only: what the game muted, for tests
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
