/*
 * Tutorial target for a character icon. Its id is "selected" or "not_selected", depending on
 * whether its character is the current one. The icon re-installs itself whenever a new character
 * is selected, so the id follows the selection.
 */
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.UI.Tutorial;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public class UITutorialTargetDynamicIngameCharacterIcon : UITutorialTarget<IBoardCharacter>
    {
        private const string SELECTED_VALUE = "selected";
        private const string NOT_SELECTED_VALUE = "not_selected";
        
        private BoardGamePlayerTurn playerTurn;

        private IBoardCharacter character;
        
        /// <summary>
        /// Subscription waits for game start because the player turn is read only then; without a
        /// controller, nothing is subscribed.
        /// </summary>
        private void Awake()
        {
            var boardGameController = BoardGameController.Instance;
            if (null == boardGameController)
            {
                return;
            }

            boardGameController.OnGameStart += SubscribeEvents;
        }

        private void SubscribeEvents()
        {
            playerTurn = BoardGameController.Instance.BoardPlayerTurn;
            playerTurn.OnNewCharacterSelected += Refresh;
        }

        private void OnDestroy()
        {
            var boardGameController = BoardGameController.Instance;
            if (null != boardGameController)
            {
                boardGameController.OnGameStart -= SubscribeEvents;
            }

            if (null != playerTurn)
            {
                playerTurn.OnNewCharacterSelected -= Refresh;
            }
        }

        private void Refresh()
        {
            Install(character);
        }

        /// <summary>
        /// Stores the value so that Refresh can re-install the same character. Before game start
        /// playerTurn is null, so every icon reports not_selected.
        /// </summary>
        protected override string GetId(IBoardCharacter value)
        {
            character = value;
            return playerTurn != null && playerTurn.CurrentCharacter == (BoardCharacter)value ? SELECTED_VALUE : NOT_SELECTED_VALUE;
        }
    }
}
