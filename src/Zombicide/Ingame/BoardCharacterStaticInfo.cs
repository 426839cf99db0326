/*
 * Forwards a backend character's static details (name, class, rarity, purchase and play flags) and
 * adds body and face sprites loaded from asset bundles when the object is built. Every property
 * except Properties and the two sprites reads through the backend object on each access.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.AssetBundles;
using Selrolor.Zombicide.UI.Constants;
using UnityEngine;
using System.Collections.Generic;

namespace Selrolor.Zombicide.Ingame
{
    public class BoardCharacterStaticInfo : ICharacterStaticInfo
    {
        public string Id { get { return _backendStaticInfo.Id; } }
        public string Features { get { return _backendStaticInfo.Features; } }
        public Gender Gender { get { return _backendStaticInfo.Gender; } }
        public IClass Class { get { return _backendStaticInfo.Class; } }
        public string Description { get { return _backendStaticInfo.Description; } }
        public string Name { get { return _backendStaticInfo.Name; } }
        public string Nickname { get { return _backendStaticInfo.Nickname; } }
        public IDictionary<string, object> Properties { get; private set; }
        public string Quote { get { return _backendStaticInfo.Quote; } }
        public IRarity Rarity { get { return _backendStaticInfo.Rarity; } }
        public bool IsPaid { get { return _backendStaticInfo.IsPaid; } }
        public string IapId { get { return _backendStaticInfo.IapId; } }
        public bool IsPlayable { get { return _backendStaticInfo.IsPlayable; } }
        public bool IsPlayRealReward { get { return _backendStaticInfo.IsPlayRealReward; } }

        public Sprite BodyImage { get; private set; }
        public Sprite FaceIcon { get; private set; }



        private ICharacterStaticInfo _backendStaticInfo;



        /// <summary>
        /// Both sprites are loaded inside the constructor, because LoadAsset returns the sprite
        /// directly, so creating many of these objects does all that loading up front.
        /// </summary>
        public BoardCharacterStaticInfo(ICharacterStaticInfo backendStaticInfo)
        {
            _backendStaticInfo = backendStaticInfo;
            // Properties is captured once as a reference here, unlike the other members that read
            // through the backend on every access.
            Properties = _backendStaticInfo.Properties;

            // Id here is the forwarding property, so both URI lookups depend on _backendStaticInfo
            // having been assigned first.
            var characterBodyImageUri = UICharactersConstants.GetCharacterIamgeUri(Id);
            BodyImage = AssetBundleHelpers.LoadAsset<Sprite>(characterBodyImageUri);

            var characterFaceIconUri = UICharactersConstants.GetCharacterIconImageUri(Id);
            FaceIcon = AssetBundleHelpers.LoadAsset<Sprite>(characterFaceIconUri);

        }
    }
}
