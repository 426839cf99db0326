/*
 * Available when an AudioManager is installed and its SoundsEnabled flag is set; false when none
 * is installed.
 */
using Selrolor.Zombicide.Audio;

namespace Selrolor.Zombicide.UI.Audio
{
    public class UIAudioSoundsAvailability : UIAvailability<AudioManager>
    {
        public UIAudioSoundsAvailability() { }

        protected override bool GetAvailability()
        {
            return Data != null && Data.SoundsEnabled;
        }
    }
}
