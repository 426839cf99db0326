/*
 * A promised UI action whose promise is the board game end flow supplied by the injected handler.
 */
using System;
using Selrolor.Zombicide.UI.DB;
using RSG;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIEndBoardGameAction : UIDbPromisedAction<BoardGameProgressManager>
    {
        [Inject] private BoardGameEndFlowHandler _endFlowHandler;

        protected override IPromise GetPromise()
        {
            // Without a handler the action fails through a rejected promise instead of throwing.
            if (null == _endFlowHandler)
            {
                return Promise.Rejected(new InvalidOperationException("End flow handler not defined"));
            }

            return _endFlowHandler.EndBoardGame();
        }
    }
}
