/*
 * Installs into its children the backend currency whose id comes from the serialized currency
 * enum. Refresh does nothing until the database is initialized. An empty id, or an id missing from
 * the currencies dictionary, logs an error instead of installing.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Currencies
{
	public sealed class UICurrencyInstallerById : UIInstallerById<ICurrency>
	{
		protected override bool WaitForSceneLoader()
		{
			return true;
		}

		protected override string GetId()
		{
			return ConstantsCurrencies.GetCurrencyId(this.currency);
		}

		public override void Refresh()
		{
			if (!base.IsDbInitialized)
			{
				return;
			}
			ICurrency content;
			if (!string.IsNullOrEmpty(base.Id) && Singleton<BackendManager>.Instance.Data.Currencies.TryGetValue(base.Id, out content))
			{
				UIContainer<ICurrency>.InstallInChildren(base.gameObject, content);
			}
			else
			{
				Debug.LogError("[UI] Selected unsupported currency", this);
			}
		}

		[SerializeField]
		private ConstantsCurrencies.Currency currency;
	}
}
