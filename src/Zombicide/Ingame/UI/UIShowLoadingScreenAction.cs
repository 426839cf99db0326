/*
 * Activates the injected loading screen object when executed; if the binding is absent, execution
 * does nothing.
 */
using Selrolor.Zombicide.UI;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIShowLoadingScreenAction : UIAction
    {
        [Inject(Id = "ui_loading_screen")] private RectTransform _loadingScreen;

        protected override void Execution()
        {
            if (_loadingScreen != null)
            {
                _loadingScreen.gameObject.SetActive(true);
            }
        }
    }
}
