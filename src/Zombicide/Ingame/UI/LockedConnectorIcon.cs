/*
 * Icon for a locked connection between two zones. A click goes to the zone button of whichever
 * zone holds the current idle character, checking zone1 first. The icon can also tint itself with
 * a goal colour.
 */
namespace Selrolor.Zombicide.Ingame.UI
{
    using Ingame.Missions.Goals;
    using Ingame.Map;
    using UnityEngine;
    
    public class LockedConnectorIcon : MonoBehaviour, IGoalColorize
    {
        private BoardZone zone1;
        private BoardZone zone2;

        private SpriteRenderer _sprite;
        
        /// <summary>
        /// Must run before Colorize has any effect, because it caches the sprite renderer. It also
        /// clears world rotation.
        /// </summary>
        public void SetUp(BoardZone zone1, BoardZone zone2)
        {
            _sprite = GetComponent<SpriteRenderer>();
            transform.rotation = Quaternion.identity;
            this.zone1 = zone1;
            this.zone2 = zone2;
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Clicked()
        {
            BoardCharacter character = BoardGameController.Instance.BoardPlayerTurn.CurrentCharacter;

            // Clicks are ignored while the character is mid-action or stands in neither zone.
            if ((character != null) && (!character.IsPerformingAction()))
            {
                if ((zone1 != null) && (zone1.GetZoneCharacters().Contains(character)))
                {
                    zone1.zoneActionManager.zoneButton.OnClicked();
                }
                else if ((zone2 != null) && (zone2.GetZoneCharacters().Contains(character)))
                {
                    zone2.zoneActionManager.zoneButton.OnClicked();
                }
            }
        }

        public void Colorize(GoalColor color)
        {
            if (null != _sprite)
            {
                _sprite.color = GeneralHelpers.GetColorByObjectiveColor(color);
            }
        }
    }
}
