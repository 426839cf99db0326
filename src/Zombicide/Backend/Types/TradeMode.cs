/*
 * Ways a trade can be carried out; the trade methods default to Regular.
 */
namespace Selrolor.Zombicide.Backend.Types
{
	public enum TradeMode
	{
		Regular,
		Instant,
		Speedup,
		Special
	}
}
