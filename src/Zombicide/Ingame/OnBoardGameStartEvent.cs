/*
 * A BasicEvent whose Execute runs when the board game starts, if a board controller exists when
 * Start runs.
 */
using Selrolor.Zombicide.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
    public class OnBoardGameStartEvent : BasicEvent
    {
        #region Methods

        private void Start()
        {
            var gameController = BoardGameController.Instance;
            if (null != gameController)
            {
                gameController.OnGameStart += Execute;
            }
        }

        #endregion
    }
    
}
