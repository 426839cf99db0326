/*
 * Handles one character's icon on the board UI. Init hides the icon when there is no character.
 * Otherwise it records the character and wires the button to select that character for the player
 * turn. It also subscribes to game start, where the character's data is installed into child
 * containers, and to turn-end and selection events. Refresh compares the turn's current character
 * with this one. IsSelected keeps the last state, so onSelected or onUnSelected fires only when
 * selection actually changes.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI
{
    public class UIBoardCharacterIconController : MonoBehaviour
    {
        [SerializeField]
        private RectTransform myRect = null;
        [SerializeField]
        private Button iconButton = null;
        [SerializeField]
        private UnityEngine.Events.UnityEvent onSelected;
        [SerializeField]
        private UnityEngine.Events.UnityEvent onUnSelected;

        public BoardCharacter Character { get; private set; }
        public bool IsSelected { get; private set; }
        private BoardGameController boardController;

        public void Init(BoardCharacter character)
        {
            gameObject.SetActive(character != null);
            if (character == null)
            {
                return;
            }
            // Moving to last sibling puts icons in the order Init is called.
            myRect.SetAsLastSibling();
            IsSelected = false;
            boardController = BoardGameController.Instance;
            Character = character;

            // Captures the character passed to Init, so the button keeps selecting it.
            iconButton.onClick.AddListener(() =>
            {
                boardController.BoardPlayerTurn.NewCharacterSelected(character);
            });

            // Data is installed only on OnGameStart, so Init has to run before that event fires;
            // each Init call adds another listener of every kind.
            boardController.OnGameStart += InstallCharacter;
            boardController.OnPlayerTurnEnd += Refresh;
            boardController.BoardPlayerTurn.OnNewCharacterSelected += Refresh;         
           
        }

        private void InstallCharacter()
        {
            UIContainer<ICharacter>.InstallInChildren(gameObject, (ICharacter)Character);
            UIContainer<ICharacterStaticInfo>.InstallInChildren(gameObject, Character.StaticInfo);
            UIContainer<IBoardCharacter>.InstallInChildren(gameObject, (IBoardCharacter)Character);
        }

        private void Refresh()
        {
            // Reference comparison with the turn's current character.
            var thisShouldBeSelected = (boardController.BoardPlayerTurn.CurrentCharacter == Character);
            // Only transitions fire events; refreshes that leave the selection unchanged do
            // nothing.
            if(!IsSelected && thisShouldBeSelected)
            {
                IsSelected = true;
                onSelected.Invoke();
            }else if(IsSelected && !thisShouldBeSelected)
            {
                IsSelected = false;
                onUnSelected.Invoke();
            }
        }
    }
}
