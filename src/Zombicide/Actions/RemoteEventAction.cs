/*
 * Broadcasts any execution of any RemoteEventAction through one static UnityEvent shared by every
 * instance, and exposes the firing instance through the static Current. Listeners added to
 * OnExecute read Current.Id during the callback to tell which configured action fired.
 */
using Selrolor.Zombicide.Types;
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.Actions
{
	public class RemoteEventAction : BasicAction
	{
		/// <summary>
		/// Non-null only while OnExecute listeners are running; outside a callback it is the value
		/// saved before the outermost execution, null at start.
		/// </summary>
		public static RemoteEventAction Current => current;

		public static UnityEvent OnExecute => onExecute;

		public string Id => id;

		protected override void Execution()
		{
			if (null == onExecute)
			{
				return;
			}

			// The previous value is kept so that a listener which executes another
			// RemoteEventAction gets Current back to the outer action once the inner call returns.
			var last = current;
			try
			{
				current = this;
				onExecute.Invoke();
			}
			finally
			{
				// The finally block restores Current even when a listener throws, so no stale
				// action stays visible to later callbacks.
				current = last;
			}
		}

		private static RemoteEventAction current = null;
		/// <summary>
		/// Static and created once, so the listener list is shared across all instances and scenes
		/// for the life of the domain.
		/// </summary>
		private static UnityEvent onExecute = new UnityEvent();
		[SerializeField]
		private string id;
	}
}
