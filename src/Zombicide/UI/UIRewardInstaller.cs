/*
 * Passes the currency of a counted reward on to the child views; the count is not passed on.
 */
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI
{
	public class UIRewardInstaller : UIInstaller<BackendItemCount<ICurrency>>
	{
		#region Overrides of UIInstaller

		public override void Refresh()
		{
			InstallInChildren(Data.Item);
		}

		#endregion
	}
}
