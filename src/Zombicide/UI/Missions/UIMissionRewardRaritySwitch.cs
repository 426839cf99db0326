/*
 * Selects a variant by rarity metal. GetValue returns the installed rarity's Metal, or broneze
 * when no rarity is installed, and GetVariants supplies the serialized variant array.
 */
using System;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.UI.Characters;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionRewardRaritySwitch : UISwitch<IRarity, ConstantsRarities.Metals>
    {
        [Serializable]
        public sealed class UIMissionRewardRarityVarian : UISwitchVarian<ConstantsRarities.Metals>
        {

        }

        [SerializeField]
        private UIMissionRewardRarityVarian[] _variants;
        
        protected override ConstantsRarities.Metals GetValue()
        {
            if (Data == null) return ConstantsRarities.Metals.broneze;

            return Data.Metal;
        }

        protected override UISwitchVarian<ConstantsRarities.Metals>[] GetVariants()
        {
            return _variants;
        }
    }
}
