/*
 * Available when an AudioManager is installed and its MusicEnabled flag is set; false when none is
 * installed.
 */
using Selrolor.Zombicide.Audio;

namespace Selrolor.Zombicide.UI.Audio
{
    public class UIAudioMusicAvailability : UIAvailability<AudioManager>
    {
        public UIAudioMusicAvailability() { }

        protected override bool GetAvailability()
        {
            return Data != null && Data.MusicEnabled;
        }
    }
}
