/*
 * Loads a rarity background for a character, in either the old or the new style.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.Constants;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public class UICharacterRarityImage : UIResourcesImageView<ICharacterStaticInfo>
    {
        /// <summary>
        /// This is chosen in the inspector to pick which rarity background set is used.
        /// </summary>
        [SerializeField]
        private Type type;

        protected override string GetImagePath()
        {
		    if (Data == null)
                return string.Empty;
            // A character without a rarity gets an empty path.
            if (Data.Rarity == null)
                return string.Empty;

            // The old style reuses the weapon rarity backgrounds, keyed by the same rarity Id.
            if (type == Type.old)
                return UIRarityConstants.GetWeaponRarityBackgroundUri(Data.Rarity.Id);

            return UIRarityConstants.GetCharacterRarityBackgroundUri(Data.Rarity.Id);
        }

        private enum Type
        {
            old,
            fresh
        }
    }
}
