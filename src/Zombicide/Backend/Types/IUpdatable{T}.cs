/*
 * Extends IUpdatable with typed access to all updates, the current one and the next.
 */
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Types
{
	public interface IUpdatable<T> : IUpdatable where T : IUpdate
	{
		IList<T> AllUpdates { get; }
		T CurrentUpdate { get; }
		T NextUpdate { get; }
	}
}
