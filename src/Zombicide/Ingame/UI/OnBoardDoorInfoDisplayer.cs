/*
 * Shows a localized warning bar when a door or other connection token is clicked but cannot be
 * opened from where the player stands. Awake finds the token on this object or a parent, Clicked
 * decides whether to warn, and GetMessageId picks the text key, which subclasses can override.
 */
namespace Selrolor.Zombicide.Ingame.UI
{
    using Ingame.Map;
    using Localization;
    using Selrolor.Zombicide.UI;
    using UnityEngine;
    using Selrolor.Zombicide.UI.WarningPopup;

    public class OnBoardDoorInfoDisplayer : MonoBehaviour
    {
        private const string REGULAR_OPEN_TEXT_ID = "lo_ig_board_info_open_door";
        private const string GOAL_RELATED_OPEN_TEXT_ID = "lo_ig_board_info_open_door_objecitve";

        private BoardConnectionToken _parent;

        private void Awake()
        {
            _parent = GetComponentInParent<BoardConnectionToken>();
        }

        public void Clicked()
        {
            if (null == _parent)
            {
                return;
            }
            if(null == BoardGameController.Instance)
            {
                return;
            }

            BoardCharacter character = BoardGameController.Instance.BoardPlayerTurn.CurrentCharacter;

            // Warns when an idle character is in neither adjacent zone or cannot open a door now.
            // It also warns when there is no current character. A character busy with an action
            // gets no warning.
            if ((character != null) && (!character.IsPerformingAction()))
            {
                bool zone1character = (_parent.zone1 != null) && (_parent.zone1.GetZoneCharacters().Contains(character));
                bool zone2character = (_parent.zone2 != null) && (_parent.zone2.GetZoneCharacters().Contains(character));
                if (!(zone1character || zone2character) || !CharacterActionsHelpers.IsActionPossibleToDo(ActionType.OpenDoor))
                {
                    DisplayMessage();
                }
            }
            else if (null == character)
            {
                DisplayMessage();
            }
        }

        private void DisplayMessage()
        {
            string labelId = GetMessageId();
            // If the windows manager or the warning bar window is missing, the click does nothing.
            UIWindowComponent window = UIWindowsManager.Instance != null
                ? UIWindowsManager.Instance.GetWindow(UIWindowID.warning_bar)
                : null;
            if (null == window)
            {
                return;
            }

            window.Open();
            UIContainer<UIWarningData>.InstallInChildren(window, new UIWarningData(LocalizationManager.Localize(labelId)));
        }

        /// <summary>
        /// Key priority for door tokens is a non-empty override key first, then the objective key
        /// when the door is goal related, then the regular key. Any other token gets the regular
        /// key.
        /// </summary>
        protected virtual string GetMessageId()
        {
            BoardDoorToken _doorToken = _parent as BoardDoorToken;
            if (null != _doorToken)
            {
                if (!string.IsNullOrEmpty(_doorToken.OverrideMessageKey))
                {
                    return _doorToken.OverrideMessageKey;
                }

                if (_doorToken.IsGoalRelated)
                {
                    return GOAL_RELATED_OPEN_TEXT_ID;
                }
            }
            return REGULAR_OPEN_TEXT_ID;
        }
    }
}
