/*
 * Signals that maintenance is on and carries the end time read from the response.
 */
using System;

namespace Selrolor.Zombicide.Loading
{
	public class MaintenanceOngoingException : Exception
	{
		public MaintenanceOngoingException(DateTime maintenanceEndTime) :
			base("Application is on maintenance") =>
			MaintenanceEndTime = maintenanceEndTime;

		public DateTime MaintenanceEndTime { get; private set; }
	}
}
