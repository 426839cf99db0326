/*
 * Value type describing one exchange: FromCount of FromCurrency is paid for ToCount of ToCurrency.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI
{
	public struct UICurrencyExchangeData
	{
		/// <summary>
		/// Takes both currencies first, then both counts.
		/// </summary>
		public UICurrencyExchangeData(ICurrency fromCurrency, ICurrency toCurrency, int fromCount, int toCount)
		{
			this.FromCurrency = fromCurrency;
			this.ToCurrency = toCurrency;
			this.FromCount = fromCount;
			this.ToCount = toCount;
		}

		public ICurrency FromCurrency;

		public int FromCount;

		public ICurrency ToCurrency;

		public int ToCount;
	}
}
