/*
 * Fires its event once, after ProjectLoader is done and, if a SceneLoader was bound, after that is
 * done too. The Start coroutine checks both once per frame.
 */
using System.Collections;
using Zenject;

namespace Selrolor.Zombicide.Loading {
    public class OnScenesReadyEvent : Selrolor.Zombicide.Types.BasicEvent {
        [Zenject.InjectAttribute]
        private Selrolor.Zombicide.Loading.ProjectLoader projectLoader;
        [Zenject.InjectOptionalAttribute]
        private Selrolor.Zombicide.Loading.SceneLoader sceneLoader;

        private IEnumerator Start() {
            // Without a ProjectLoader the event never fires.
            if (projectLoader == null) {
                yield break;
            }
            while (!projectLoader.IsDone) {
                yield return null;
            }
            while (sceneLoader != null && !sceneLoader.IsDone) {
                yield return null;
            }
            Execute();
        }
    }
}
