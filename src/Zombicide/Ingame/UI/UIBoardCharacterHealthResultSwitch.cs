/*
 * Maps a character's health to a HealthState so the switch can pick among the variants set in the
 * inspector. The checks run in order: missing data counts as Dead, injured wins over dead, and
 * anything else is Perfect. A character flagged both injured and dead therefore shows the Injured
 * variant.
 */
using System;
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    [Serializable]
    public sealed class UIBoardCharacterHealthVariant : UISwitchVarian<HealthState> { }

    public class UIBoardCharacterHealthResultSwitch : UISwitch<IBoardCharacter, HealthState>
    {
        [SerializeField]
        private UIBoardCharacterHealthVariant[] _variants;

        protected override HealthState GetValue()
        {
            if (null == Data)
            {
                return HealthState.Dead;
            }
            
            if (Data.Health.IsInjured)
            {
                return HealthState.Injured;
            }

            if (Data.Health.IsDead)
            {
                return HealthState.Dead;
            }

            return HealthState.Perfect;
        }

        protected override UISwitchVarian<HealthState>[] GetVariants()
        {
            return _variants;
        }
    }
}
