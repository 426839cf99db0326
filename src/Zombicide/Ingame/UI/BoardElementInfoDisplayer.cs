/*
 * Spawns a message prefab at this object when it is clicked. Without a connection token the
 * message always appears. With a token, it appears only when the current character is idle and
 * either stands in neither connected zone or cannot open a door now. When there is no current
 * character, or that character is busy with an action, nothing is shown.
 */
namespace Selrolor.Zombicide.Ingame.UI
{
    using Ingame.Map;
    using UnityEngine;

    public class BoardElementInfoDisplayer : MonoBehaviour
    {
        [SerializeField]
        private Transform _message;
        [Tooltip("Set if message should be displayed only when no character in zone")]
        [SerializeField]
        private BoardConnectionToken _elementConnector;

        public void Clicked()
        {
            if ((null == _elementConnector))
            {
                DisplayMessage();
                return;
            }
            if(null == BoardGameController.Instance)
            {
                return;
            }

            BoardCharacter character = BoardGameController.Instance.BoardPlayerTurn.CurrentCharacter;

            if ((character != null) && (!character.IsPerformingAction()))
            {
                bool zone1character = (_elementConnector.zone1 != null) && (_elementConnector.zone1.GetZoneCharacters().Contains(character));
                bool zone2character = (_elementConnector.zone2 != null) && (_elementConnector.zone2.GetZoneCharacters().Contains(character));
                if (!(zone1character || zone2character) || !CharacterActionsHelpers.IsActionPossibleToDo(ActionType.OpenDoor))
                {
                    DisplayMessage();
                }
            }
        }

        private void DisplayMessage()
        {
            // The copy is placed at this object's world position but takes its local rotation.
            Instantiate(_message, transform.position, transform.localRotation);
        }
    }
}
