/*
 * Layout data for a promo pack screen: which pack it is, its rarity and character, two headers,
 * two box texts, a top-left corner text, and the header and footer prefab names.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend.UI
{
	public interface IBackendUILayoutPromopack : IId
	{
		ConstantsPromopacks.Promopacks Promopack { get; }
		IRarity Rarity { get; }
		ICharacter Character { get; }
		string Header1 { get; }
		string Header2 { get; }
		string BoxText1 { get; }
		string BoxText2 { get; }
		string CornerTopLeft { get; }
		string HeaderPrefab { get; }
		string FooterPrefab { get; }
	}
}
