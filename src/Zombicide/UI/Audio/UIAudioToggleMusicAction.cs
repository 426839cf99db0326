/*
 * Flips MusicEnabled on the installed AudioManager each time the action executes; SetMusic assigns
 * a given value instead of flipping.
 */
using Selrolor.Zombicide.Audio;

namespace Selrolor.Zombicide.UI.Audio
{
    public class UIAudioToggleMusicAction : UIAction<AudioManager>
    {
        public UIAudioToggleMusicAction() { }

        public override void Execute()
        {
            base.Execute();

            // Nothing changes until an AudioManager is installed.
            if (Data == null)
            {
                return;
            }

            Data.MusicEnabled = !Data.MusicEnabled;
        }

        public void SetMusic(bool enabled)
        {
            Data.MusicEnabled = enabled;
        }
    }
}
