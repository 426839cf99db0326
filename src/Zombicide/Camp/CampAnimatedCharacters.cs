/*
 * Shared pool of survivors for camp spawners. Start waits for the backend singleton to initialize,
 * collects every backend character marked as in the inventory, shuffles them, and then raises
 * IsInitialized. GetCharacterToUse hands them out one at a time, so no two callers get the same
 * character.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame.Characters;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.Camp
{
    public class CampAnimatedCharacters : MonoBehaviour
    {
        public bool IsInitialized { get; private set; }
        [SerializeField] private SurvivorSkeleton _maleCharacter;
        [SerializeField] private SurvivorSkeleton _femaleCharacter;
        private List<ICharacter> _possibleCharacters;

        public SurvivorSkeleton MaleSkeleton => _maleCharacter;
        public SurvivorSkeleton FemaleSkeleton => _femaleCharacter;

        private IEnumerator Start()
        {
            var backend = Singleton<BackendManager>.Instance;
            // Without a backend the coroutine ends and IsInitialized stays false, so spawners
            // waiting on it never proceed.
            if (null == backend)
                yield break;

            while (!backend.IsInitialized)
            {
                yield return null;
            }

            DefinePossibleCharacters();

            IsInitialized = true;
        }

        private void DefinePossibleCharacters()
        {
            _possibleCharacters = new List<ICharacter>();
            var catalog = Singleton<BackendManager>.Instance.Data.Characters;

            foreach (var character in catalog.Values)
            {
                if (character is IBackendCharacter && (character as IBackendCharacter).IsInInventory)
                {
                    _possibleCharacters.Add(character);
                }
            }

            // Sorting by a fresh random key per element shuffles the list.
            _possibleCharacters = _possibleCharacters.OrderBy(n => UnityEngine.Random.value).ToList();
        }

        public ICharacter GetCharacterToUse()
        {
            if (_possibleCharacters == null || _possibleCharacters.Count == 0)
                return null;

            // Pops from the end so removal is cheap; once the pool is empty or was never built,
            // null is returned.
            var result = _possibleCharacters[_possibleCharacters.Count - 1];
            _possibleCharacters.RemoveAt(_possibleCharacters.Count - 1);

            return result;
        }
    }
}
