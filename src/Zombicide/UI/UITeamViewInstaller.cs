/*
 * Fills the team view UI with the current team's members. Dispose clears the collection by
 * installing null.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI {
	/// <summary>
	/// This Installer responsible for fill Team View UI with the current team members.
	/// </summary>
	public class UITeamViewInstaller : UIRefreshable {
		#region Public

		/// <inheritdoc/>
		public override void Dispose() {
			UIContainer<System.Collections.Generic.ICollection<Selrolor.Zombicide.Backend.Types.ICharacter>>.InstallInChildren(this, null);
		}
		/// <inheritdoc/>
		public override void Refresh() {
			base.Refresh();
			// With no backend, a missing-reference warning is logged and the previous content
			// stays installed.
			var instance = Singleton<BackendManager>.Instance;
			if(instance == null)
			{
				Debug.LogWarning (Warning.GetMissingReferenceMsg(null), this);
				return;
			}
				
			// The team's Members collection is passed as is, rather than as a filtered or sorted
			// query.
			UIContainer<System.Collections.Generic.ICollection<Selrolor.Zombicide.Backend.Types.ICharacter>>.InstallInChildren(this, instance.Data.Team.Members);
		}
		#endregion
	}
}
