/*
 * Shows the configured variant that matches the installed reward state. The serialized variants
 * are the candidates, and the installed state is the value compared against them.
 */
using System;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Gachas.Groups.Characters
{
    [Serializable]
    public sealed class UICharactersGachaRewardStateMultiSwitchVariant : UIMultiSwitchVarian<UICharactersGachaRewardState>
    {
    }

    public sealed class UICharactersGachaRewardStateMultiSwitch : UIMultiSwitch<UICharactersGachaRewardState, UICharactersGachaRewardState>
    {
        [SerializeField]
        public UICharactersGachaRewardStateMultiSwitchVariant[] variants;
      protected sealed override UIMultiSwitchVarian<UICharactersGachaRewardState>[] GetVariants()
        {
            return variants;
        }

        protected sealed override UICharactersGachaRewardState GetValue()
        {
            return Data;
        }
    }
}
