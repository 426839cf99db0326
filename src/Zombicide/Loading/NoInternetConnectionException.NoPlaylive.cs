/*
 * Connection failure that carries the availability value and puts a lowercased description in its
 * message. For example, NotAvailabile gives "No internet connection: network unreachable". It
 * inherits from ServerUnreachableException.
 */
using Selrolor.Playlive;

namespace Selrolor.Zombicide.Loading
{
	public class NoInternetConnectionException : ServerUnreachableException
	{
		public NoInternetConnectionException(InternetAvailability internetAvailability) :
			base($"No internet connection: {GetInternetAvailabilityMessage(internetAvailability).ToLower()}") =>
			InternetAvailability = internetAvailability;

		public InternetAvailability InternetAvailability { get; private set; }

		/// <summary>
		/// Any value outside the three named cases maps to "Undefined".
		/// </summary>
		private static string GetInternetAvailabilityMessage(InternetAvailability internetAvailability) =>
			internetAvailability switch
			{
				InternetAvailability.NotReachable => "Server unreachable",
				InternetAvailability.NotAvailabile => "Network unreachable",
				InternetAvailability.Availabile => "Reachable",
				_ => "Undefined"
			};
	}
}
