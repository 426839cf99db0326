/*
 * Tints the image by selection state over 0.3 seconds: the selected colour for the current
 * character, otherwise the active or inactive colour. OnInstall removes its Refresh handler before
 * adding it back, so repeated installs leave at most one subscription to OnNewCharacterSelected.
 * Installing null leaves it unsubscribed. Refresh ignores data that isn't a BoardCharacter.
 */
using DG.Tweening;
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIBoardCharacterSelectionColorize : UIImageView<IBoardCharacter>
    {
        private const float DOCOLOR_DURATION = 0.3f;

        protected override void OnInstall(IBoardCharacter value)
        {
            base.OnInstall(value);

            var controller = BoardGameController.Instance;
            if (null == controller)
            {
                return;
            }

            // Removing first is harmless when no handler is attached and keeps Refresh from being
            // added twice.
            controller.BoardPlayerTurn.OnNewCharacterSelected -= Refresh;
            if (null != value)
            {
                controller.BoardPlayerTurn.OnNewCharacterSelected += Refresh;
            }
        }

        public override void Refresh()
        {
            if (!(Data is BoardCharacter))
            {
                return;
            }
            
            if ((BoardCharacter)Data == BoardGameController.Instance.BoardPlayerTurn.CurrentCharacter)
            {
                UIImage.DOColor(UICharacterSelectionConstants.CHARACTER_SELECTED_COLOR, DOCOLOR_DURATION);
            }
            else
            {
                if (((BoardCharacter)Data).IsActive)
                {
                    UIImage.DOColor(UICharacterSelectionConstants.CHARACTER_ACTIVE_COLOR, DOCOLOR_DURATION);
                }
                else
                {
                    UIImage.DOColor(UICharacterSelectionConstants.CHARACTER_NOT_ACTIVE_COLOR, DOCOLOR_DURATION);
                }
            }
        }
    }

}
