/*
 * Hides an environment effect at game start when its zone is inactive, or when the zone is a
 * building not yet opened; in that case the effect is shown again when the zone is uncovered.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Map
{
    public class EnvironmentEffect : MonoBehaviour
    {
        #region Methods

        private void Start()
        {
            var board = BoardGameController.Instance;
            // With no board controller, the effect is never hidden.
            if (null == board)
            {
                return;
            }

            board.OnGameStart += ResolveVisibility;
        }

        private void ResolveVisibility()
        {
            // The zone is found from the effect's world position; an effect outside any zone stays
            // as it is.
            var zone = GeneralHelpers.GetZoneInPosition(transform.position);
            if(null == zone)
            {
                return;
            }   
            if (!zone.IsActive())
            {
                // An inactive zone hides the effect for good; nothing turns it back on.
                gameObject.SetActive(false);
            }
            else if (zone.IsBuilding() && !zone.WasOpened())
            {
                gameObject.SetActive(false);
                // Showing waits for the zone's uncover event, so the effect appears together with
                // the revealed building.
                zone.OnZoneUncovered += () => gameObject.SetActive(true);
            }
        }

        #endregion
    }
    
}
