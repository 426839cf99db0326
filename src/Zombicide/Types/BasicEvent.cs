/*
 * Runs every BasicAction found on this object and its descendants, then raises OnExecute with
 * itself. The search stops at any child that holds its own BasicEvent, so nested events keep their
 * actions apart. By default it also skips objects that are inactive in the hierarchy, together
 * with their whole subtree.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.UI;
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.Types
{
	public abstract class BasicEvent : MonoBehaviour, IUICallback
	{
		private static readonly List<BasicAction> reusableActions = new List<BasicAction>();

		public event UnityAction<IUICallback> OnExecute;

		public void Execute()
		{
			this.Execute(false);
		}

		protected virtual void Execute(bool includeInactive)
		{
			var actions = new List<BasicAction>();
			this.CollectActions(this.transform, includeInactive, actions);

			for (int i = 0; i < actions.Count; i++)
			{
				if (actions[i] != null)
				{
					actions[i].Execute();
				}
			}

			if (this.OnExecute != null)
			{
				this.OnExecute(this);
			}
		}

		private void CollectActions(Transform target, bool includeInactive, List<BasicAction> actions)
		{
			if (!includeInactive && !target.gameObject.activeInHierarchy)
			{
				return;
			}

			if (target != this.transform && target.GetComponent<BasicEvent>() != null)
			{
				return;
			}

			// This static buffer is shared by all events and emptied right after copying, so the
			// recursive calls below start from an empty list.
			target.GetComponents(reusableActions);
			actions.AddRange(reusableActions);
			reusableActions.Clear();

			for (int i = 0; i < target.childCount; i++)
			{
				this.CollectActions(target.GetChild(i), includeInactive, actions);
			}
		}
	}
}
