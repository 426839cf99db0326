/*
 * Static description of a character, read once from a source dictionary: texts, gender, flags for
 * being paid, playable or a reward, and the store id. Class and rarity are kept as lazy links, by
 * id, into the backend data's catalogs, and are read through those links.
 */
using System;
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend
{
    public class BackendCharacterStaticInfo : BackendEntity, ICharacterStaticInfo
    {
        private const string PROPERTY_KEY_FOR_DESCRIPTION = "description";
        private const string PROPERTY_KEY_FOR_FEATURES = "features";
        private const string PROPERTY_KEY_FOR_GENDER = "gender";
        private const string PROPERTY_KEY_FOR_NICKNAME = "nickname";
        private const string PROPERTY_KEY_FOR_QUOTE = "quote";
        private const string PROPERTY_KEY_FOR_CLASS = "class";
        private const string PROPERTY_KEY_FOR_RARITY = "rarity";
        private const string PROPERTY_KEY_FOR_IS_PAID = "is_paid";
        /// <summary>
        /// The store id is read from this key only, whatever the platform.
        /// </summary>
        private const string PROPERTY_KEY_FOR_IAP_ID = "iap_id_android";
        private const string PROPERTY_KEY_FOR_IS_PLAYABLE = "is_playable";
        private const string PROPERTY_KEY_FOR_IS_PLAYREAL_REWARD = "is_playreal_reward";

        private readonly BackendLazyLink<IClass> classLazyLink;
        private readonly BackendLazyLink<IRarity> rarityLazyLink;

        public BackendCharacterStaticInfo(IDictionary<string, object> source, BackendData backendData) : base(source)
        {
            Description = BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_DESCRIPTION);
            Features = BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_FEATURES);
            Nickname = BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_NICKNAME);
            Quote = BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_QUOTE);

            Gender gender;
            // Parsing ignores case. A missing or unknown gender becomes male.
            Gender = Enum.TryParse(BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_GENDER), true, out gender) ? gender : Gender.male;

            IapId = BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_IAP_ID);
            // When is_paid is absent, a character counts as paid exactly when it has a store id.
            IsPaid = BackendHelpers.GetBoolSafely(source, PROPERTY_KEY_FOR_IS_PAID) ?? !string.IsNullOrEmpty(IapId);
            // Characters are playable unless the source says otherwise.
            IsPlayable = BackendHelpers.GetBoolSafely(source, PROPERTY_KEY_FOR_IS_PLAYABLE) ?? true;
            IsPlayRealReward = BackendHelpers.GetBoolSafely(source, PROPERTY_KEY_FOR_IS_PLAYREAL_REWARD) ?? false;

            // A link is made only when backend data exists and the source has the key. Otherwise
            // the shared empty link is used. The same applies to rarity below.
            classLazyLink = backendData != null && source != null && source.ContainsKey(PROPERTY_KEY_FOR_CLASS)
                ? new BackendLazyLink<IClass>(BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_CLASS), backendData.Classes)
                : BackendLazyLink<IClass>.empty;
            rarityLazyLink = backendData != null && source != null && source.ContainsKey(PROPERTY_KEY_FOR_RARITY)
                ? new BackendLazyLink<IRarity>(BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_RARITY), backendData.Rarities)
                : BackendLazyLink<IRarity>.empty;
        }

        public string Description { get; private set; }

        public string Features { get; private set; }

        public Gender Gender { get; private set; }

        public string Nickname { get; private set; }

        public IClass Class
        {
            get { return classLazyLink.Value; }
        }

        public string Quote { get; private set; }

        public IRarity Rarity
        {
            get { return rarityLazyLink.Value; }
        }

        public bool IsPaid { get; private set; }

        public string IapId { get; private set; }

        public bool IsPlayable { get; private set; }

        public bool IsPlayRealReward { get; private set; }
    }
}
