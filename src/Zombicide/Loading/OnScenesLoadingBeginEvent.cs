/*
 * Fires its event once when scene loading starts from idle, counting overlapping scene loads
 * reported by ProjectLoader. Listeners are added in Start and removed in OnDestroy.
 */
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Loading {
    public class OnScenesLoadingBeginEvent : Selrolor.Zombicide.Types.BasicEvent {
        private int loadingScenesCount = 0;
        [Zenject.InjectAttribute]
        private Selrolor.Zombicide.Loading.ProjectLoader projectLoader;

        private void OnSceneLoadingBegin(string sceneName) {
            loadingScenesCount++;
            // Only the step from 0 to 1 fires. Begin A gives 1 and fires, begin B gives 2 and
            // stays quiet, two ends bring the count back to 0, and the next begin fires again.
            if (loadingScenesCount == 1) {
                Execute();
            }
        }

        private void OnSceneLoadingEnd(string sceneName) {
            // An end with no counted begin is ignored, so the count never drops below zero.
            if (loadingScenesCount == 0) {
                return;
            }
            loadingScenesCount--;
        }

        private void OnDestroy() {
            if (projectLoader != null) {
                projectLoader.SceneLoadingBegin.RemoveListener(OnSceneLoadingBegin);
                projectLoader.SceneLoadingEnd.RemoveListener(OnSceneLoadingEnd);
            }
        }

        private void Start() {
            if (projectLoader != null) {
                projectLoader.SceneLoadingBegin.AddListener(OnSceneLoadingBegin);
                projectLoader.SceneLoadingEnd.AddListener(OnSceneLoadingEnd);
            }
        }
    }
}
