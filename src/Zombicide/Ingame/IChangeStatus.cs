/*
 * Contract for showing a status change and calling back after it is applied.
 */
using System;

namespace Selrolor.Zombicide.Ingame
{
	public interface IChangeStatus
	{
		void ShowAndChangeStatus(Action callbackAfterChange);
	}
}
