/*
 * Plays token status changes one after another. Each token's ShowAndChangeStatus gets
 * ChangeNextToken as its completion callback, so the next token starts only when the previous one
 * reports it is done. The UI locker stays on for the whole sequence and is switched off before the
 * done action runs.
 */
using System;
using System.Collections.Generic;
using Selrolor.Zombicide.Ingame.UI;

namespace Selrolor.Zombicide.Ingame.Missions
{
    public class ChangingTokensManager
    {
        private Action onAllTokensChanged;
        private Queue<IChangeStatus> tokensToChangeQueue = new Queue<IChangeStatus>();

        public void ChangeTokens(Queue<IChangeStatus> tokensToChange, Action onChangingDoneAction)
        {
            onAllTokensChanged = onChangingDoneAction;
            // Keeps the caller's queue by reference, so that queue is emptied as the tokens are
            // processed.
            tokensToChangeQueue = tokensToChange;

            UIManager.Instance.GeneralFrontUI.UILocker.SetActive(true);

            ChangeNextToken();
        }

        private void ChangeNextToken()
        {
            // An empty queue, including one that is empty from the start, goes straight to
            // finishing, which unlocks the UI and calls the done action.
            if (tokensToChangeQueue.Count > 0)
            {
                tokensToChangeQueue.Dequeue().ShowAndChangeStatus(ChangeNextToken);
            }
            else
            {
                FinishChangingTokens();
            }
        }

        private void FinishChangingTokens()
        {
            UIManager.Instance.GeneralFrontUI.UILocker.SetActive(false);
            if (onAllTokensChanged != null)
            {
                onAllTokensChanged();
            }
        }
    }
}
