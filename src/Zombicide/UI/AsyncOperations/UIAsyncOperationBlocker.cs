/*
 * Tracks the reasons that currently block the UI and drives a blocker overlay and a spinner from
 * them. Callers add a reason directly, or hand a promise to WaintFor, which removes the reason
 * once the promise resolves or rejects. Each add refreshes the visuals from the first reason in
 * the list, re-enables the component and runs Update; Update hides both visuals and disables
 * itself once the list is empty. PropertyChanged fires after each accepted add and remove, so
 * bound views can reread IsActive.
 */
using Selrolor.Zombicide.Tools;
using RSG;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using UnityEngine;

namespace Selrolor.Zombicide.UI.AsyncOperations
{
    public class UIAsyncOperationBlocker : MonoBehaviour, INotifyPropertyChanged
    {
        private struct Reason
        {
            public object ReasonObject;

            public UnityEngine.Object Context;

            public UIAsyncOperationBlockingMode BlockingMode;
        }

        [SerializeField]
        private Transform uiBloker;

        [SerializeField]
        private UIAsyncOperationSpin uiSpin;

        /// <summary>
        /// Kept in insertion order; index 0 is the oldest reason still held, and it alone decides
        /// how the visuals look.
        /// </summary>
        private List<Reason> reasonsList = new List<Reason>();

        public event PropertyChangedEventHandler PropertyChanged;

        public UIAsyncOperationBlocker() { }

        public bool IsActive
        {
            // this != null uses Unity's overloaded comparison, so a destroyed blocker reports
            // inactive even while references to it remain.
            get { return this != null && reasonsList.Count > 0; }
        }

        public void AddReason(object reason, UnityEngine.Object context = null, UIAsyncOperationBlockingMode blockingMode = UIAsyncOperationBlockingMode.VisibleBlocking)
        {
            if (null == reason)
            {
                return;
            }

            // Duplicates are allowed: adding the same reason twice needs two removals before the
            // list empties.
            reasonsList.Add(new Reason() { ReasonObject = reason, Context = context, BlockingMode = blockingMode });
            RefreshBlockerState();
            // Turns per-frame Update back on, since Update switched the component off when the
            // list last emptied.
            enabled = true;
            Update();
            NotifyPropertyChanged();
        }

        public void RemoveReason(object reason)
        {
            if (null == reason)
            {
                return;
            }

            // Removes the newest entry whose ReasonObject equals the argument; for [A, B, A],
            // removing A drops index 2. Without a match, LastOrDefault gives a default Reason with
            // a null ReasonObject, which no stored entry has because null reasons are rejected, so
            // the index is -1 and nothing is removed.
            var lastIndex = reasonsList.Count > 0 ? reasonsList.LastIndexOf(reasonsList.Where(x => x.ReasonObject.Equals(reason)).LastOrDefault()) : -1;
            if (lastIndex != -1)
            {
                reasonsList.RemoveAt(lastIndex);
            }

            // With reasons left, the new first reason takes over the visuals; with none left, they
            // stay until the next Update hides them.
            RefreshBlockerState();
            NotifyPropertyChanged();
        }

        public void WaintFor(IPromise promise, UnityEngine.Object context = null, UIAsyncOperationBlockingMode blockingMode = UIAsyncOperationBlockingMode.VisibleBlocking)
        {
            if (promise == null)
            {
                return;
            }

            AddReason(promise, context, blockingMode);
            // Both the success and the failure callback remove the reason, so the blocker is
            // released whichever way the promise settles.
            promise.Then(() => RemoveReason(promise), (e) => RemoveReason(promise));
        }

        public void WaintFor<T>(IPromise<T> promise, UnityEngine.Object context = null, UIAsyncOperationBlockingMode blockingMode = UIAsyncOperationBlockingMode.VisibleBlocking)
        {
            if (promise == null)
            {
                return;
            }

            AddReason(promise, context, blockingMode);
            promise.Then((T r) => RemoveReason(promise), (e) => RemoveReason(promise));
        }

        /// <summary>
        /// Clears the reasons and hides both visuals directly, since Update will no longer run on a
        /// destroyed component.
        /// </summary>
        private void OnDestroy()
        {
            reasonsList.Clear();
            if (null != uiBloker)
            {
                uiBloker.gameObject.SetActive(false);
            }

            if (null != uiSpin)
            {
                uiSpin.gameObject.SetActive(false);
            }
        }

        private void Start()
        {
            if (!uiBloker)
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("uiBloker"), this);

            // Runs the emptiness check once, so a blocker that starts with no reasons starts
            // hidden and disabled.
            Update();
        }

        private void Update()
        {
            if (reasonsList.Count != 0)
            {
                return;
            }

            if (null != uiBloker)
            {
                uiBloker.gameObject.SetActive(false);
            }

            if (null != uiSpin)
            {
                uiSpin.gameObject.SetActive(false);
            }
            enabled = false;
        }

        private void RefreshBlockerState()
        {
            if (reasonsList.Count == 0)
            {
                return;
            }

            // Only the oldest reason chooses the mode; later reasons leave the visuals alone while
            // it stays in the list.
            var top = reasonsList[0];
            // NoBlocking hides only the overlay; the spinner is left as it is in this branch.
            if (top.BlockingMode == UIAsyncOperationBlockingMode.NoBlocking)
            {
                if (null != uiBloker)
                {
                    uiBloker.gameObject.SetActive(false);
                }
            }
            else
            {
                if (null != uiBloker)
                {
                    // Moves this object to the end of its parent's children, so under Unity UI
                    // ordering it draws above its siblings.
                    transform.SetAsLastSibling();
                    uiBloker.gameObject.SetActive(true);
                }

                // BlockingMode is tested as flags: the spinner shows only when the VisibleBlocking
                // bit is set, so InvisibleBlocking alone shows the overlay without the spinner.
                if ((top.BlockingMode & UIAsyncOperationBlockingMode.VisibleBlocking) == UIAsyncOperationBlockingMode.VisibleBlocking)
                {
                    if (null != uiSpin)
                    {
                        var spinPos = transform.position;

                        Transform target = null;
                        // The spinner follows the context: a GameObject or Component uses its own
                        // transform, and a null or other context falls back to the blocker's
                        // transform. The typed casts use Unity's null check, so a destroyed
                        // context also falls back.
                        if (null != (top.Context as GameObject))
                            target = (top.Context as GameObject).transform;
                        else if (null != (top.Context as UnityEngine.Component))
                            target = (top.Context as UnityEngine.Component).transform;
                        else
                            target = transform;

                        if (null != target)
                        {
                            // For a RectTransform, the centre of its rect goes to world space and
                            // then through a TransformPoint extension with the target and the
                            // spinner's RectTransform; any other transform just uses its position.
                            if (target is RectTransform)
                                spinPos = target.TransformPoint((target as RectTransform).rect.center).TransformPoint(target as RectTransform, uiSpin.transform as RectTransform);
                            else
                                spinPos = target.position;
                        }

                        uiSpin.transform.position = spinPos;
                        uiSpin.gameObject.SetActive(true);
                    }
                }
                else if (null != uiSpin)
                {
                    uiSpin.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// The empty default name follows the System.ComponentModel convention that all properties
        /// may have changed.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
