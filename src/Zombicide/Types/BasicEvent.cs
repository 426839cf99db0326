using System.Collections.Generic;
using Selrolor.Zombicide.UI;
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.Types
{
	/// <summary>
	/// Event component: when it happens, executes the actions of its object and of its children
	/// (down to a child that has an event of its own) and notifies its listeners
	/// </summary>
	public abstract class BasicEvent : MonoBehaviour, IUICallback
	{
		private static readonly List<BasicAction> reusableActions = new List<BasicAction>();

		public event UnityAction<IUICallback> OnExecute;

		/// <summary>
		/// Executes the actions of the active objects
		/// </summary>
		public void Execute()
		{
			this.Execute(false);
		}

		/// <summary>
		/// Executes the actions, those of inactive objects too when asked
		/// </summary>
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
