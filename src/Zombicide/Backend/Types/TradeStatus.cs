/*
 * States a trade can be in, from unavailable or available through pending and delivered to done or
 * blocked.
 */
namespace Selrolor.Zombicide.Backend.Types
{
	public enum TradeStatus
	{
		Unavailable,
		Available,
		Pending,
		Delivered,
		Done,
		Blocked
	}
}
