/*
 * Colors an ability image by its unlock level, and turns it gray while an in-game board's danger
 * level is below that unlock level. If a board game controller exists at Start, it hooks game
 * start so that danger level changes trigger a refresh.
 */
using UnityEngine;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.UI.Characters.Abilities;
using UnityEngine.SocialPlatforms;

namespace Selrolor.Zombicide.UI.Characters.Abilities
{
    public class UICharacterAbilityColor : UIImageView<UICharacterAbilityData>
    {
        [SerializeField]
        private bool _useImageAlpha = false;

        protected override void Start()
        {
            base.Start();
            
            // Outside a board game no hook is made, so the color updates only through ordinary
            // refreshes.
            if (BoardGameController.Instance != null)
            {
                BoardGameController.Instance.OnGameStart += SubscribeToDangerLevelChange;
            }
        }

        private void SubscribeToDangerLevelChange()
        {
            // BoardDangerLevel is read when the game starts, not at Start.
            BoardGameController.Instance.BoardDangerLevel.OnNewDangerLevel += Refresh;
        }

        public override void Refresh()
        {
            if (UIImage != null)
            {
                Color c;

                if (IsIngameDangerLevelLocked())
                {
                    c = Color.gray;
                }
                else
                {
                    c = GetColor();
                }

                // Keeps the image's current alpha, so only the hue changes and any transparency
                // set elsewhere is preserved.
                if (_useImageAlpha)
                {
                    c = new Color(c.r, c.g, c.b, UIImage.color.a);
                }
                
                UIImage.color = c;
            }
        }

        private bool IsIngameDangerLevelLocked()
        {
            // Needs both a board and a danger level, so it is never locked outside a game. For
            // example, a danger level of 1 with unlockLevel 2 is locked and shows gray.
            return BoardGameController.Instance != null && BoardGameController.Instance.BoardDangerLevel != null && (int)BoardGameController.Instance.BoardDangerLevel.DangerLevel < Data.unlockLevel;
        }

        private Color GetColor()
        {
            // Unlock levels 0, 1 and 2 map to blue, yellow and orange. Any other value, whether 3,
            // higher or negative, gives red.
            Color a = Data.unlockLevel == 0 ? UICharacterAbilityHelper.BAR_BLUE_COLOR    :
                      Data.unlockLevel == 1 ? UICharacterAbilityHelper.BAR_YELLOW_COLOR  :
                      Data.unlockLevel == 2 ? UICharacterAbilityHelper.BAR_ORANGE_COLOR  : UICharacterAbilityHelper.BAR_RED_COLOR;

            return a;
        }
    }
}
