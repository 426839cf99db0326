/*
 * Base for promise-backed UI actions. While the promise runs, the UI is held behind an
 * async-operation blocker, and a rejection triggers a project restart unless the action is not
 * critical. Subclasses override GetContext, IsBlockingAction and IsCriticalAction to change the
 * blocker context, skip blocking or avoid the restart. The generic variant only adds a data slot
 * that is set through Install.
 */
using JetBrains.Annotations;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.UI.AsyncOperations;
using RSG;
using System;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.UI.DB
	{
	public abstract class UIDbPromisedAction : UIPromisedAction
		{
		[SerializeField]
		private bool isInvisibleBlocker;

		[Inject]
		[SerializeField]
		private UIAsyncOperationBlocker uiBlocker;

		[NotNull]
		protected virtual UnityEngine.Object GetContext()
			{
			return this;
			}

		[Pure]
		protected virtual bool IsBlockingAction()
			{
			return true;
			}

		[Pure]
		protected virtual bool IsCriticalAction()
			{
			return true;
			}

		protected override void OnExecution([NotNull] IPromise promise)
			{
			base.OnExecution(promise);

			if (IsBlockingAction())
				{
				// Resolved lazily from the scene container when injection did not supply it;
				// without one, the promise runs unblocked and a warning is logged.
				if (uiBlocker == null)
					{
					var container = ZenjectLocator.GetContainer(this);
					if (container != null)
						{
						uiBlocker = container.TryResolve<UIAsyncOperationBlocker>();
						}
					}
				if (uiBlocker != null)
					{
					var blockingMode = isInvisibleBlocker
						? UIAsyncOperationBlockingMode.InvisibleBlocking
						: UIAsyncOperationBlockingMode.VisibleBlocking;
					uiBlocker.WaintFor(promise, GetContext(), blockingMode);
					}
				else
					{
					Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("uiBlocker"), this);
					}
				}
			}

		protected override void OnRejected(System.Exception e)
			{
			// The restart notice is appended only for critical actions, and those actions request
			// the restart after the base handlers have run.
			Debug.LogError(string.Format("[UI][DB][Action] Promised action was rejected!{1} Error = {0}", e, IsCriticalAction() ? " Game will be restarted!" : string.Empty), this);
			base.OnRejected(e);
			if (IsCriticalAction())
				{
				ProjectRestarter.RequestRestart(e);
				}
			}
		}

	public abstract class UIDbPromisedAction<T> : UIDbPromisedAction, IDisposable, IUIContainer<T>
		{
		protected T data;

		[NotNull]
		public T Data
			{
			get { return data; }
			set { Install(value); }
			}

		public virtual void Dispose()
			{
			Install(default(T));
			}

		public virtual void Install([NotNull] T value)
			{
			data = value;
			}
		}
	}
