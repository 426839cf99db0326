/*
 * On refresh, once the database is initialized, installs the backend manager's player into child
 * views. It logs an error instead when no player is defined.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Players
{
	public sealed class UIPlayerInstallerByBackend : UIInstallerByBackend<IPlayer>
	{
		public override void Refresh()
		{
			if (!IsDbInitialized)
			{
				return;
			}
			
			var player = Singleton<BackendManager>.Instance.Data.Player;
			if (player != null)
			{
				InstallInChildren(gameObject, Singleton<BackendManager>.Instance.Data.Player);
			}
			else
			{
				Debug.LogError("[UI] Player not defined", this);
			}
		}
	}
}
