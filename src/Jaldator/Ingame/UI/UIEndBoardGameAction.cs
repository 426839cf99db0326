using System;
using Selrolor.Jaldator.UI.DB;
using RSG;
using UnityEngine;
using Zenject;

namespace Selrolor.Jaldator.Ingame.UI
{
    public class UIEndBoardGameAction : UIDbPromisedAction<BoardGameProgressManager>
    {
        [Inject] private BoardGameEndFlowHandler _endFlowHandler;

        protected override IPromise GetPromise()
        {
            if (null == _endFlowHandler)
            {
                return Promise.Rejected(new InvalidOperationException("End flow handler not defined"));
            }

            return _endFlowHandler.EndBoardGame();
        }
    }
}
