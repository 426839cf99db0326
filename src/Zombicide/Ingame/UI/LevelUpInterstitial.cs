/*
 * Plays the danger-level-up screen. ShowInterstitial colours the backgrounds from the old and new
 * danger level and fills one slot per living character who gains abilities. The public step
 * methods end it: FinishAnimationIfNoNewAbilities ends at once when no slot was filled, and
 * CharacterAnimationReached ends after the last filled slot. AnimFinished raises
 * OnInterstitialShowed and then hides the object, while Skip and StopSkipping only change animator
 * speed.
 */
using System;
using DarkTonic.MasterAudio;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class LevelUpInterstitial : MonoBehaviour
    {
        private const string SOUND_LEVELUP_ID = "danger_level";

        private const float ANIMATION_SPEED_REGULAR = 1f;
        private const float ANIMATION_SPEED_ON_SKIP = 5f;

        [SerializeField]
        private Animator animator;

        [SerializeField]
        private LevelUpInterstitialCharacterInfo[] characterInfos;

        /// <summary>
        /// Indexed by the integer value of DangerLevel, so it needs one entry for each level that
        /// can occur.
        /// </summary>
        [SerializeField]
        private Color[] dangerColors = new Color[4];

        [SerializeField]
        private Image firstBg;
        [SerializeField]
        private Image newBg1;
        [SerializeField]
        private Image newBg2;

        [SerializeField]
        private GameObject skillsActivationText;

        public event Action OnInterstitialShowed;

        private bool anyNewAbility;
        private int charactersWithNewAbilityNumber;

        public void ShowInterstitial()
        {
            gameObject.SetActive(true);

            DangerLevel newLevel = BoardGameController.Instance.BoardDangerLevel.DangerLevel;
            SetBackgrounds(newLevel);
            SetCharactersInfo(newLevel);
            // Relies on SetCharactersInfo having just set anyNewAbility.
            skillsActivationText.SetActive(anyNewAbility);
        }

        public void PlaySoundEffect()
        {
            MasterAudio.PlaySoundAndForget(SOUND_LEVELUP_ID);
        }

        public void AnimFinished()
        {
            if (OnInterstitialShowed != null)
            {
                OnInterstitialShowed();
            }
            gameObject.SetActive(false);
        }

        public void FinishAnimationIfNoNewAbilities()
        {
            if (!anyNewAbility)
            {
                AnimFinished();
            }
        }

        public void Skip()
        {
            // The faster speed lasts until StopSkipping or the next CharacterAnimationReached
            // restores normal speed.
            animator.speed = ANIMATION_SPEED_ON_SKIP;
        }

        public void StopSkipping()
        {
            animator.speed = ANIMATION_SPEED_REGULAR;
        }

        /// <summary>
        /// Numbers above the count of filled slots end the screen. Example: with two characters
        /// shown, reaching 1 or 2 only resets the speed, while reaching 3 finishes.
        /// </summary>
        public void CharacterAnimationReached(int characterNumber)
        {
            StopSkipping();

            if (characterNumber > charactersWithNewAbilityNumber)
            {
                AnimFinished();
            }
        }

        private void SetBackgrounds(DangerLevel newLevel)
        {
            // Blue maps to itself, so the old and new backgrounds match. Any other level takes the
            // enum value one below it as the previous level.
            DangerLevel previousLevel = newLevel == DangerLevel.Blue ? DangerLevel.Blue : (DangerLevel)(newLevel - 1);
            firstBg.color = dangerColors[(int)previousLevel];
            var color = dangerColors[(int)newLevel];

            newBg1.color = color;
            newBg2.color = color;
        }

        private void SetCharactersInfo(DangerLevel newDangerLevel)
        {
            // infoNumber only advances for a character with new abilities, so the next character
            // reuses the same slot. Example: with characters A (new), B (none) and C (new), slot 0
            // takes A, B is tried in slot 1, then C overwrites slot 1, and infoNumber ends at 2.
            int infoNumber = 0;
            anyNewAbility = false;

            // Stops at the number of slots, so characters past that count are not considered.
            for (int i = 0; i < BoardGameController.Instance.BoardCharacters.Count
                      && i < characterInfos.Length; i++)
            {
                var character = BoardGameController.Instance.BoardCharacters[i];
                characterInfos[infoNumber].SetCharacter(character, newDangerLevel);

                if (characterInfos[infoNumber].HasNewAbilities)
                {
                    anyNewAbility = true;
                    infoNumber++;
                }
            }

            charactersWithNewAbilityNumber = infoNumber;

            // Slots after the last filled one are hidden.
            for (int i = infoNumber; i < characterInfos.Length; i++)
            {
                characterInfos[i].SetEmpty();
            }
        }
    }
}
