/*
 * The kinds of trade an item can undergo: buy, update or sell.
 */
namespace Selrolor.Zombicide.Backend.Types
{
	public enum TradeOperation
	{
		Buy,
		Update,
		Sell
	}
}
