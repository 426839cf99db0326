/*
 * Builds a promo pack UI layout from one source dictionary. It stores raw localization keys,
 * prefab names and the promopack constant looked up by Id, and wraps the character and rarity ids
 * in lazy links resolved against catalogs taken from backendData. The text properties localize
 * their stored key on every read and return an empty string when no key was given.
 */
using Selrolor.Zombicide.Backend.Resources;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Generic;

namespace Selrolor.Zombicide.Backend.UI
{
    public class BackendUILayoutPromopack : BackendId, IBackendUILayoutPromopack
    {
        private const String PROPERTY_KEY_FOR_FOOTER_PREFAB = "footer_prefab";
        private const String PROPERTY_KEY_FOR_CHARACTER = "character";
        private const String PROPERTY_KEY_FOR_HEADER_PREFAB = "header_prefab";
        private const String PROPERTY_KEY_FOR_LOC_BOX_TEXT_1 = "loc_box_text_1";
        private const String PROPERTY_KEY_FOR_LOC_BOX_TEXT_2 = "loc_box_text_2";
        private const String PROPERTY_KEY_FOR_LOC_HEADER_1 = "loc_header_1";
        private const String PROPERTY_KEY_FOR_LOC_HEADER_2 = "loc_header_2";
        private const String PROPERTY_KEY_FOR_LOC_CORNER_TOP_LEFT = "loc_corner_top_left";
        private const String PROPERTY_KEY_FOR_RARITY = "rarity";
        private readonly String boxText1;
        private readonly String boxText2;
        private readonly String cornerTopLeft;
        /// <summary>
        /// Stays the empty link when the source has no "character" key.
        /// </summary>
        private readonly BackendLazyLink<ICharacter> characterLazyLink = BackendLazyLink<ICharacter>.empty;
        private readonly String header1;
        private readonly String header2;
        private readonly ConstantsPromopacks.Promopacks promopack;
        private readonly BackendLazyLink<IRarity> rarityLazyLink = BackendLazyLink<IRarity>.empty;
        public BackendUILayoutPromopack(IDictionary<string, object> source, BackendData backendData) : base(source)
        {
            // A null backendData passes null catalogs into the lazy links.
            Characters.IBackendCharactersCatalog characters = (backendData != null) ? backendData.Characters : null;
            Rarities.IBackendRaritiesCatalog rarities = (backendData != null) ? backendData.Rarities : null;

            this.boxText1 = source.GetStringSafely(PROPERTY_KEY_FOR_LOC_BOX_TEXT_1);
            this.boxText2 = source.GetStringSafely(PROPERTY_KEY_FOR_LOC_BOX_TEXT_2);
            this.cornerTopLeft = source.GetStringSafely(PROPERTY_KEY_FOR_LOC_CORNER_TOP_LEFT);
            this.FooterPrefab = source.GetStringSafely(PROPERTY_KEY_FOR_FOOTER_PREFAB);

            if (source.ContainsKeySafely(PROPERTY_KEY_FOR_CHARACTER) == true)
            {
                String characterId = source.GetStringSafely(PROPERTY_KEY_FOR_CHARACTER);

                characterLazyLink = new BackendLazyLink<ICharacter>(characterId, characters);
            }

            this.header1 = source.GetStringSafely(PROPERTY_KEY_FOR_LOC_HEADER_1);
            this.header2 = source.GetStringSafely(PROPERTY_KEY_FOR_LOC_HEADER_2);
            this.HeaderPrefab = source.GetStringSafely(PROPERTY_KEY_FOR_HEADER_PREFAB);
            // Id is available here because the base constructor, BackendId(source), has already
            // run.
            this.promopack = ConstantsPromopacks.GetPromopackById(Id);

            // A missing rarity falls back to the common rarity's id, so a rarity link is always
            // created.
            String rarityId = source.GetStringSafely(PROPERTY_KEY_FOR_RARITY) ?? ConstantsRarities.GetRarityId(ConstantsRarities.Rarities.common);

            rarityLazyLink = new BackendLazyLink<IRarity>(rarityId, rarities);
        }

        #region IBackendUILayoutPromopack Implementation
        public String BoxText1
        {
            get
            {
                // Localization happens on each read, not once in the constructor.
                return (String.IsNullOrEmpty(this.boxText1) == false) ? LocalizationManager.Localize(this.boxText1) : String.Empty;
            }
        }

        public String BoxText2
        {
            get
            {
                return (String.IsNullOrEmpty(this.boxText2) == false) ? LocalizationManager.Localize(this.boxText2) : String.Empty;
            }
        }

        public String CornerTopLeft
        {
            get
            {
                return (String.IsNullOrEmpty(this.cornerTopLeft) == false) ? LocalizationManager.Localize(this.cornerTopLeft) : String.Empty;
            }
        }

        public ICharacter Character
        {
            get
            {
                return characterLazyLink.Value;
            }
        }

        public String FooterPrefab { get; private set; }

        public String Header1
        {
            get
            {
                return (String.IsNullOrEmpty(this.header1) == false) ? LocalizationManager.Localize(this.header1) : String.Empty;
            }
        }

        public String Header2
        {
            get
            {
                return (String.IsNullOrEmpty(this.header2) == false) ? LocalizationManager.Localize(this.header2) : String.Empty;
            }
        }

        public String HeaderPrefab { get; private set; }

        public ConstantsPromopacks.Promopacks Promopack
        {
            get
            {
                return this.promopack;
            }
        }

        public IRarity Rarity
        {
            get
            {
                return rarityLazyLink.Value;
            }
        }
        #endregion
    }
}
