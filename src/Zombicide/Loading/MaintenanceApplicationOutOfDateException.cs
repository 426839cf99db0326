/*
 * Reports that the installed build is older than the minimum version named by the maintenance
 * response, and carries that version.
 */
using System;

namespace Selrolor.Zombicide.Loading
{
	public class MaintenanceApplicationOutOfDateException : Exception
	{
		public MaintenanceApplicationOutOfDateException(Version requredVersion) :
			base($"Installed application is out of date, minimum required version {requredVersion}") =>
			RequredVersion = requredVersion;

		public Version RequredVersion { get; private set; }
	}
}
