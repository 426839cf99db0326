/*
 * On refresh, passes the backend hospital to child containers; before the database is initialized,
 * nothing happens.
 */
using Selrolor.Zombicide.Backend.Hospitals;

namespace Selrolor.Zombicide.UI.Hospital
{
	public sealed class UIHospitalInstallerByBackend : UIInstallerByBackend<IBackendHospital>
	{
		public override void Refresh()
		{
			if (!IsDbInitialized)
			{
				return;
			}

			InstallInChildren(Db.Hospital);
		}
	}
}
