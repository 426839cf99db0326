/*
 * Invokes the listeners configured on the onExecuted UnityEvent when the action runs.
 */
using UnityEngine;
using UnityEngine.Events;
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.Actions
{
	public class ExecuteGameAction : BasicAction
    {
		public UnityEvent onExecuted = null;

		protected override void Execution()
		{
			onExecuted.Invoke();
		}
	}
}
