using Selrolor.Zombicide.Constants;
using UnityEngine.SceneManagement;

namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// Tells where the game is: in the camp (out of a mission) or on the board
    /// </summary>
    public static class GameStateChecker
    {
        /// <summary>
        /// True while the camp scene is loaded and no board game scene is
        /// </summary>
        public static bool IsOutGame()
        {
            return SceneManager.GetSceneByName(ConstantsScenes.GetSceneName(ConstantsScenes.Scene.OutGameScene)).isLoaded
                && !SceneManager.GetSceneByName(ConstantsScenes.GetSceneName(ConstantsScenes.Scene.BoardGameScene)).isLoaded;
        }
    }
}
