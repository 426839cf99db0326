/*
 * Loads the board game scene additively over the current scene, but only while no board game
 * controller instance exists.
 */
using Selrolor.Zombicide.Ingame;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Selrolor.Zombicide.LevelEditor
{
    public class LevelEditorGameLogicLoader
    {
        public void LoadGameLogic()
        {
            if (BoardGameController.Instance == null)
            {
                SceneManager.LoadScene("BoardGame", LoadSceneMode.Additive);
            }
        }
    }
}
