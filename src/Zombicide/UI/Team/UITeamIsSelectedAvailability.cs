using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Team;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Team {
	/// <summary>
	/// Availability logics component.
	/// Checks if the character in UITeamSelectionData is selected.
	/// </summary>
	public class UITeamIsSelectedAvailability : UIAvailability<UITeamSelectionData> {
		#region Protected

		/// <inheritdoc />
		protected override bool GetAvailability() {
			// Selection data must be installed before availability is queried.
			return Data.IsSelected;
		}
		#endregion
	}
}
