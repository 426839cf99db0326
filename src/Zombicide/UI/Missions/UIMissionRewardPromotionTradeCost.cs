/*
 * A trade cost view for IBuyable items that adds nothing to the UIDbTradeCost base.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.Characters.Levels;
using Selrolor.Zombicide.UI.DB.Trading;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionRewardPromotionTradeCost : UIDbTradeCost<IBuyable>
    {
    }
}
