/*
 * Trade operations limited to buying and updating, without selling.
 */
namespace Selrolor.Zombicide.Backend.Types
{
	public enum TradePurchaseOperation
	{
		Buy,
		Update
	}
}
