/*
 * Exposes the currency rewards an object grants, as item counts.
 */
using Selrolor.Zombicide.Backend.Generic;
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Types
{
	public interface IRewardable
	{
		IList<BackendItemCount<ICurrency>> GetRewards();
	}
}
