/*
 * Base component that spawns one animated survivor in the camp and leaves the animation itself to
 * subclasses. Its Start coroutine waits until the shared CampAnimatedCharacters pool is
 * initialized and any scene loading has finished, then takes the next character from the pool. If
 * the subclass reports availability and a character was returned, it builds a male or female
 * skeleton, skins it with the character's small-body sprites from an asset bundle, and calls
 * StartAnimation.
 */
using System.Collections;
using Selrolor.Zombicide.AssetBundles;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame.Characters;
using Selrolor.Zombicide.Loading;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Camp
{
    public abstract class CampAnimatedCharacter : MonoBehaviour
    {
        /// <summary>
        /// The {0} placeholder receives the character's Id.
        /// </summary>
        public const string RESOURCES_URI_FORMAT_FOR_SMALL_BODY = "bundle://ui-characters-small-bodies-gfx/{0}_body";

        [Inject] private CampAnimatedCharacters _animatedCharacters;
        [InjectOptional] private SceneLoader _sceneLoader;

        protected SurvivorSkeleton _animatedCharacter;
        protected BoardCharacterAnimsController _animationController;
        protected virtual Vector2 SpawnPosition => transform.position;
        protected virtual Vector3 Scale => new Vector3(0.3f, 0.3f, 1);

        private IEnumerator Start()
        {
            while (!_animatedCharacters.IsInitialized)
            {
                yield return null;
            }
            
            // SceneLoader is optional; when none is injected this wait is skipped.
            while (null != _sceneLoader && !_sceneLoader.IsDone)
            {
                yield return null;
            }

            // Taken before the availability check, so an unavailable spawner still removes one
            // character from the shared pool.
            var character = _animatedCharacters.GetCharacterToUse();
            if (GetAvailability() && character != null)
            {
                CreateCharacter(character);
                StartAnimation();
            }
        }

        public virtual bool GetAvailability()
        {
            return true;
        }

        private void CreateCharacter(ICharacter character)
        {
            _animatedCharacter =
                Instantiate(character.StaticInfo.Gender == Gender.male ? _animatedCharacters.MaleSkeleton : _animatedCharacters.FemaleSkeleton);
            _animatedCharacter.transform.SetParent(transform);
            _animatedCharacter.transform.position = SpawnPosition;
            _animatedCharacter.transform.localScale = Scale;
            _animatedCharacter.transform.localRotation = Quaternion.Euler(Vector3.zero);

            var bodyPartsPlay = AssetBundleHelpers.LoadAsset<CharacterInGameSprites>(
                string.Format(RESOURCES_URI_FORMAT_FOR_SMALL_BODY, character.Id));
            _animatedCharacter.SetUpBodyParts(bodyPartsPlay, 0);
            // _animationController is set only here, so StartAnimation implementations depend on
            // CreateCharacter having run first.
            _animationController = _animatedCharacter.GetAnimsController();
        }
        
        
        protected abstract void StartAnimation();
    }
}
