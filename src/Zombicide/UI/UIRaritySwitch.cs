/*
 * Picks one of the inspector-configured variants by the bound item's rarity, falling back to
 * common when nothing is bound.
 */
using System;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.UI
{
    public class UIRaritySwitch : UISwitch<IRarity, ConstantsRarities.Rarities>
    {
        #region Fields

        /// <summary>
        /// A concrete serializable subclass, so Unity can store the variant array of this otherwise
        /// generic type in the inspector.
        /// </summary>
        [Serializable]
        public sealed class UIRarityVarian : UISwitchVarian<ConstantsRarities.Rarities> { }

        #region Serialized fields

        [UnityEngine.SerializeField] private UIRarityVarian[] _variants;

        #endregion

        #endregion

        #region Implementation of UISwitch

        protected override ConstantsRarities.Rarities GetValue()
        {
            if (Data == null)
            {
                return ConstantsRarities.Rarities.common;
            }
            return Data.Rarity;
        }

        protected override UISwitchVarian<ConstantsRarities.Rarities>[] GetVariants()
        {
            return _variants;
        }

        #endregion
    }
}
