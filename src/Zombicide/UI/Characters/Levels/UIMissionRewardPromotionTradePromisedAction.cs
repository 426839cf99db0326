/*
 * A trade promised action for IBuyable items that hands the base class the serialized blocker
 * transform as its context, or this component's own transform when none is assigned.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DB.Trading;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Characters.Levels
{
    public class UIMissionRewardPromotionTradePromisedAction : UIDbTradePromisedAction<IBuyable>
    {
        [SerializeField]
        Transform _uiBlockerContext;
        
        protected override Object GetContext()
        {
            return _uiBlockerContext != null ? _uiBlockerContext : transform;
        }
    }
}
