/*
 * Groups the serialized widgets of the active-character panel and exposes them through read-only
 * properties. Init prepares the characters displayer and the skill icon list, and UIManager.Init
 * calls it once before turns begin. Refresh then redraws the parts of the panel that depend on a
 * character.
 */
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class CharacterUI : MonoBehaviour {
        [SerializeField]
        private UICharacterHandsController _characterHands;

        [SerializeField]
        private UIEndTurnController _endTurn;

        [SerializeField]
        private ActionsInfoUI _actionsInfoUI;

        [SerializeField]
        private UIBoardCharactersDisplayerController _charactersDisplayer;

        [SerializeField]
        private UIOnBoardAbilitiesList _characterSkillIcons;

        private BoardCharacter character;

        public UIEndTurnController EndTurn
        {
            get { return _endTurn; }
        }

        public ActionsInfoUI ActionsInfoUI
        {
            get { return _actionsInfoUI; }
        }

        public UIBoardCharactersDisplayerController CharacterDisplayer
        {
            get { return _charactersDisplayer; }
        }

        public UIOnBoardAbilitiesList CharacterSkillIcons
        {
            get { return _characterSkillIcons; }
        }

        public UICharacterHandsController CharacterHands
        {
            get { return _characterHands; }
        }

        /// <summary>
        /// Must run before the displayer and icon list are used. It does not touch the hands,
        /// end-turn or action info widgets.
        /// </summary>
        public void Init()
        {
            _charactersDisplayer.Init();
            _characterSkillIcons.Init();
        }

        /// <summary>
        /// Only the action info receives the given character; the skill icon list is refreshed
        /// without it.
        /// </summary>
        public void Refresh(BoardCharacter character)
        {
            _actionsInfoUI.Refresh(character);
            _characterSkillIcons.Refresh();
        }
    }
}
