/*
 * Raised when the maintenance response cannot be parsed or holds invalid values.
 */
using System;

namespace Selrolor.Zombicide.Loading
{
	public class MaintenanceDecodeException : Exception
	{
		public MaintenanceDecodeException(string message) : base(message)
		{
		}

		public MaintenanceDecodeException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
