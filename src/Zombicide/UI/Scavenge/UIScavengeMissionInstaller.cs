/*
 * Forwards the current mission of the bound scavenge state to the child views, or null when no
 * scavenge is bound.
 */
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Scavenge;

namespace Selrolor.Zombicide.UI.Scavenge
{
    public class UIScavengeMissionInstaller : UIView<IBackendScavenge>
    {
		#region Overrides of UIView

		public override void Refresh()
		{
		    InstallInChildren(Data != null ? Data.CurrentMission : null);
		}

		#endregion
    }
}
