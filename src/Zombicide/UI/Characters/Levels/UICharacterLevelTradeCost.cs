/*
 * Trade cost display specialised for character levels, with no added behaviour.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DB.Trading;

namespace Selrolor.Zombicide.UI.Characters.Levels
{
	public class UICharacterLevelTradeCost : UIDbTradeCost<ICharacterLevel>
	{
	}
}
