/*
 * Builds a character's on-board body by cloning the male or female skeleton prefab by gender,
 * parenting it under this object at its local origin, and dressing it with sprites loaded from a
 * bundle asset named after the character id. The body is returned through the out parameter.
 */
using UnityEngine;

using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.AssetBundles;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.Ingame.Characters;



namespace Selrolor.Zombicide.Ingame.Characters
{
    public class BoardCharacterFactory : MonoBehaviour
    {
        /// <summary>
        /// {0} is filled with the character id to name that character's in-game sprite asset.
        /// </summary>
        public const string RESOURCES_URI_FORMAT_FOR_BODY = "bundle://ig-characters-gfx/{0}_body";



        [SerializeField] private SurvivorSkeleton _maleSkeleton;
        [SerializeField] private SurvivorSkeleton _femaleSkeleton;



        public void Create(int boardId, IBoardCharacter character, out SurvivorSkeleton createdBody)
        {
            // Any gender other than male picks the female skeleton.
            var skeletonSource = character.StaticInfo.Gender == Gender.male ? _maleSkeleton : _femaleSkeleton;
            var createdBodyResult = Instantiate(skeletonSource);
            createdBodyResult.transform.SetParent(gameObject.transform);
            createdBodyResult.transform.localPosition = Vector3.zero;

            var inGameAssetName = string.Format(RESOURCES_URI_FORMAT_FOR_BODY, character.Id);
            var inGameSprites = AssetBundleHelpers.LoadAsset<CharacterInGameSprites>(inGameAssetName);

            // boardId is passed unchanged to the skeleton's body-part setup.
            createdBodyResult.SetUpBodyParts(inGameSprites, boardId);

            createdBody = createdBodyResult;
        }
    }
}
