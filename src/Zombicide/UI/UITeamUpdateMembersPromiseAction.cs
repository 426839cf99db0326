/*
 * Supplies the promise that updates team members for the base promised action, together with the
 * transform used as the UI blocker context.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.DB;
using RSG;
using UnityEngine;

namespace Selrolor.Zombicide.UI {
	public class UITeamUpdateMembersPromiseAction : UIDbPromisedAction {
		#region Fields

		[SerializeField]
		private Transform _uiBlockerContext;

		#endregion Fields
		#region Methods

		protected override Object GetContext()
		{
			return _uiBlockerContext != null? _uiBlockerContext: transform;
		}
		protected override IPromise GetPromise()
		{
			var instance = BackendManager.Instance;
			IPromise promise = null;
			// With no BackendManager, the promise is null and no update is requested.
			promise = instance != null? instance.Data.Team.UpdateMembers(): null;
			return promise;
		}
		#endregion Methods
	}
}
