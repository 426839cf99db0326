/*
 * Feeds the base database exchange action with the installed offer: the source currency as the
 * exchangeable item, plus the target currency's id and count.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DB;

namespace Selrolor.Zombicide.UI
{
	public class UICurrencyExchangePromisedAction : UIDbExchangePromisedAction<UICurrencyExchangeData>
	{
		protected override IExchangable Exchengable
		{
			get
			{
				return base.Data.FromCurrency;
			}
		}

		protected override string ExchangeToCurrency
		{
			get
			{
				return base.Data.ToCurrency.Id;
			}
		}

		protected override int ExchangeToCount
		{
			get
			{
				return base.Data.ToCount;
			}
		}
	}
}
