/*
 * Flips SoundsEnabled on the installed AudioManager each time the action executes, and does
 * nothing while none is installed.
 */
using Selrolor.Zombicide.Audio;

namespace Selrolor.Zombicide.UI.Audio
{
    public class UIAudioToggleSoundsAction : UIAction<AudioManager>
    {
        public UIAudioToggleSoundsAction() { }

        public override void Execute()
        {
            base.Execute();

            if (Data == null)
            {
                return;
            }

            Data.SoundsEnabled = !Data.SoundsEnabled;
        }
    }
}
