/*
 * After the base refresh, installs the injected AudioManager into the UIContainer slots of this
 * object's children, so audio views and actions can read it.
 */
using Selrolor.Zombicide.Audio;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.UI.Audio
{
    public class UIAudioInstaller : UIInstaller<AudioManager>
    {
        [Inject]
        private readonly AudioManager audioManager;

        public UIAudioInstaller() { }

        public override void Refresh()
        {
            base.Refresh();
            UIContainer<AudioManager>.InstallInChildren(gameObject, audioManager);
        }
    }
}
