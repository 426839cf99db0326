/*
 * Shows the current character's skill icons grouped by the danger level that unlocks them. Awake
 * prebuilds a pool of five icons and Init subscribes Refresh to the start of each character
 * action. Refresh hides the panel when no character is selected, otherwise moves one pooled icon
 * per distinct ability level into the holder for its unlock level, installs the skill data, hides
 * leftover icons, then shrinks icons in any holder with three or more active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.Ingame.Characters.Skills;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.UI.Characters.Abilities;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIOnBoardAbilitiesList : MonoBehaviour
    {
        const float SCALE_NORMAL = 1f;
        const float SCALE_WHEN_3 = 0.85f;

        [SerializeField] UIOnBoardSkill _uiOnBoarSkill;
        [SerializeField] Transform _blueSkillsHolder;
        [SerializeField] Transform _yellowSkillsHolder;
        [SerializeField] Transform _orangeSkillsHolder;
        [SerializeField] Transform _redSkillsHolder;

        List<IAbilityLevel> _currentAbilities = new List<IAbilityLevel>();
        List<UIOnBoardSkill> _skillIcons = new List<UIOnBoardSkill> ();
        UICharacterAbilityData _abilityData;
        UIElementMoveShowHideEffect _moveEffect;

        private void Awake()
        {
			// Icons start under the blue holder; Refresh moves each to its own holder.
			for (int i = 0; i < 5; i++) {
				_skillIcons.Add (Instantiate (_uiOnBoarSkill, _blueSkillsHolder));
				_skillIcons [i].transform.localScale = Vector3.one;
				_skillIcons [i].transform.localPosition = Vector3.zero;
			}
            _moveEffect = GetComponentInChildren<UIElementMoveShowHideEffect>();
        }

        public void Init()
        {
            var boardGameController = BoardGameController.Instance;
            // Init must run after BoardPlayerTurn exists, since it is dereferenced here.
            boardGameController.BoardPlayerTurn.OnCharacterActionStart += Refresh;
        }

        public void Refresh()
        {
            var character = BoardGameController.Instance.BoardPlayerTurn.CurrentCharacter;
            if (null == character)
            {
                _moveEffect.Hide();
                return;
            }
            _moveEffect.Show();
            // Clearing the seen list makes IsToDisplay dedupe per refresh: two skills sharing an
            // AbilityLevel show as one icon, the first in GetAllSkills order.
            _currentAbilities.Clear();
            var allSkills = character.Skills.GetAllSkills();
            int counter = 0;
			for (int i = 0; i < allSkills.Length; i++) {
				if (IsToDisplay ((allSkills [i]))) {
					_skillIcons[counter].transform.SetParent (GetHolderForSkillByUnlockedDangerLevel (allSkills [i].UnlockDangerLevel));
					_skillIcons [counter].gameObject.SetActive (true);
					// unlockLevel is set before installing so this icon's views receive its own
					// unlock level.
					_abilityData.unlockLevel = (int)allSkills [i].UnlockDangerLevel;
					UIContainer<BoardSkill>.InstallInChildren (_skillIcons [counter].transform, allSkills [i]);
					UIContainer<IAbilityLevel>.InstallInChildren (_skillIcons [counter].transform, allSkills [i].AbilityLevel);
					UIContainer<UICharacterAbilityData>.InstallInChildren (_skillIcons [counter].transform, _abilityData);
					_skillIcons [counter].Refresh ();
					counter++;
				} 
			}
			// Pooled icons past the used count are deactivated, so AdjustScale does not count
			// them.
			for (int j = counter; j < _skillIcons.Count; j++) {
				_skillIcons [j].gameObject.SetActive (false);
			}
			AdjustScale(_blueSkillsHolder);
			AdjustScale(_yellowSkillsHolder);
			AdjustScale(_orangeSkillsHolder);
			AdjustScale(_redSkillsHolder);
        }

		/// <summary>
		/// Counts active children of the holder and scales every child, active or not, to 0.85 when
		/// three or more are active, else 1. Example: three active icons in the yellow holder all
		/// get 0.85.
		/// </summary>
		void AdjustScale(Transform skillHolder)
		{
			int activeChildCount = 0;
			foreach (Transform skillIcon in skillHolder)
				if (skillIcon.gameObject.activeSelf)
					activeChildCount++;
			float scale = activeChildCount >= 3 ? SCALE_WHEN_3 : SCALE_NORMAL;
			foreach (Transform skillIcon in skillHolder)
				skillIcon.localScale = Vector3.one * scale;
		}

        /// <summary>
        /// Returns true only the first time an AbilityLevel is seen since the last clear, recording
        /// it as it goes.
        /// </summary>
        private bool IsToDisplay(BoardSkill skill)
        {
			if (_currentAbilities.Contains(skill.AbilityLevel))
            {
                return false;
            }
            _currentAbilities.Add(skill.AbilityLevel);

            return true;
        }

		/// <summary>
		/// Unlisted danger levels fall back to the blue holder.
		/// </summary>
		private Transform GetHolderForSkillByUnlockedDangerLevel(DangerLevel dangerLevel)
		{
			switch (dangerLevel) {
			case DangerLevel.Blue:
				return _blueSkillsHolder;
			case DangerLevel.Yellow:
				return _yellowSkillsHolder;
			case DangerLevel.Orange:
				return _orangeSkillsHolder;
			case DangerLevel.Red:
				return _redSkillsHolder;
			default:
				return _blueSkillsHolder;
			}
		}
    }
}
