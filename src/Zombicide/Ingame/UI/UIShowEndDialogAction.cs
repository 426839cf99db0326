/*
 * Non-blocking promised action that plays the mission's end dialog, if it has one, and resolves
 * when the dialogues manager hides; missions without an end dialog resolve at once.
 */
using System;
using Selrolor.Zombicide.Dialogues;
using Selrolor.Zombicide.UI.DB;
using RSG;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIShowEndDialogAction : UIDbPromisedAction<BoardGameProgressManager>
    {
        [Inject]
        [SerializeField]
        private DialoguesManager dialoguesManager;

        protected override bool IsBlockingAction()
        {
            return false;
        }

        protected override IPromise GetPromise()
        {
            var promise = new Promise();
            // Missing data or mission rejects the promise rather than throwing.
            if (Data == null || null == Data.Mission)
            {
                return Promise.Rejected(new InvalidOperationException("Mission is not defined"));
            }

            if (null != Data.Mission.StaticInfo.EndDialog)
            {
                if (null == dialoguesManager)
                {
                    return Promise.Rejected(new InvalidOperationException("Dialogues manager is not defined"));
                }

                // The delegate is kept in a variable so the exact same listener can be removed
                // after resolution.
                UnityAction promiseResolver = promise.Resolve;
                dialoguesManager.OnHide.AddListener(promiseResolver);
                dialoguesManager.Show(Data.Mission.StaticInfo.EndDialog);

                // Removal runs after resolution so the listener does not linger and fire for later
                // dialogs.
                return promise.Then(() => { dialoguesManager.OnHide.RemoveListener(promiseResolver); });
            }
            
            return Promise.Resolved();
        }
    }
}
