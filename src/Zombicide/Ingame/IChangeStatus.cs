using System;

namespace Selrolor.Zombicide.Ingame
{
	/// <summary>
	/// A board token that a mission goal changes (opens, activates, ...) while showing it, then calls back
	/// </summary>
	public interface IChangeStatus
	{
		void ShowAndChangeStatus(Action callbackAfterChange);
	}
}
