/*
 * Raises OnExecute with itself as the IUICallback argument, so subscribers learn which callback
 * fired. Nothing happens without subscribers.
 */
using UnityEngine.Events;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.Actions
{
	public class CallbackAction : BasicAction, IUICallback
    {
		public event UnityAction<IUICallback> OnExecute;

		protected override void Execution()
		{
			if (OnExecute != null)
				OnExecute(this);
		}
    }
}
