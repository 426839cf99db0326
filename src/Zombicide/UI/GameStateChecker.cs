/*
 * True only while the out-game scene is loaded and the board game scene is not, so during a match
 * it returns false.
 */
using Selrolor.Zombicide.Constants;
using UnityEngine.SceneManagement;

namespace Selrolor.Zombicide.UI
{
    public static class GameStateChecker
    {
        public static bool IsOutGame()
        {
            return SceneManager.GetSceneByName(ConstantsScenes.GetSceneName(ConstantsScenes.Scene.OutGameScene)).isLoaded
                && !SceneManager.GetSceneByName(ConstantsScenes.GetSceneName(ConstantsScenes.Scene.BoardGameScene)).isLoaded;
        }
    }
}
