/*
 * Fills one level-up slot with a character's body image, name and the abilities unlocked at a
 * danger level. HasNewAbilities reports whether anything was shown.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class LevelUpInterstitialCharacterInfo : MonoBehaviour
    {
        [SerializeField]
        private Image characterImage;

        [SerializeField]
        private Text nameText;

        [SerializeField]
        private GameObject[] skillInfos;

        public bool HasNewAbilities { get; private set; }

        public void SetCharacter(BoardCharacter character, DangerLevel dangerLevel)
        {
            var abilities = character.Skills.GetAbilitiesByDangerLevel(dangerLevel);

            // Dead characters and characters with no abilities at this level leave the slot's
            // visuals as they were and report false.
            if (abilities.Length == 0 || character.Health.IsDead)
            {
                HasNewAbilities = false;
                return;
            }

            HasNewAbilities = true;

            characterImage.sprite = ((BoardCharacterStaticInfo)character.StaticInfo).BodyImage;
            nameText.text = character.StaticInfo.Name;

            // One skill widget per ability is activated and given that ability; the rest are
            // hidden. Example: two abilities and three widgets leave widget 2 hidden.
            for (int i = 0; i < abilities.Length; i++)
            {
                skillInfos[i].SetActive(true);
                UIContainer<IAbilityLevel>.InstallInChildren(skillInfos[i].transform, abilities[i]);
            }

            for (int i = abilities.Length; i < skillInfos.Length; i++)
            {
                skillInfos[i].SetActive(false);
            }
        }

        public void SetEmpty()
        {
            gameObject.SetActive(false);
        }
    }
}
