/*
 * Internet check outcomes: not reachable, not available or available.
 */
namespace Selrolor.Zombicide.Loading
{
	public enum InternetAvailability
	{
		NotReachable,
		NotAvailabile,
		Availabile
	}
}
