/*
 * Installs the hospital's instant-heal data into child views, or null when no hospital is bound.
 */
using Selrolor.Zombicide.Backend.Hospitals;

namespace Selrolor.Zombicide.UI.Hospitals
{
	public sealed class UIHospitalInstantHealInstaller : UIInstaller<IBackendHospital>
	{
		public override void Refresh()
		{
			InstallInChildren(Data != null ? Data.InstantHeal : null);
		}
	}
}
