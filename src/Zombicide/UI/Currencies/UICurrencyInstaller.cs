/*
 * Concrete installer type for ICurrency data, with no behavior of its own.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Currencies
{
	public sealed class UICurrencyInstaller : UIInstaller<ICurrency>
	{
	}
}
