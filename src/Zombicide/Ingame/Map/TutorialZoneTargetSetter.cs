/*
 * Marks a board position as a tutorial target. When the game start event fires, it finds the zone
 * under this object and attaches a manual tutorial target with the serialized id to that zone's
 * button. Nothing happens if no controller exists at Start or no zone lies at the position.
 */
using Selrolor.Zombicide.UI.Tutorial;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Map
{
    public class TutorialZoneTargetSetter : MonoBehaviour
    {
        [SerializeField]
        private string _id;

        private void Start()
        {
            var boardGameController = BoardGameController.Instance;

            if (null == boardGameController)
            {
                return;
            }

            // Subscribing in Start means the controller instance has to be set by then, or the
            // target is never assigned.
            boardGameController.OnGameStart += AssignTargetId;
        }

        private void AssignTargetId()
        {
            var zone = GeneralHelpers.GetZoneInPosition(transform.position);

            if (null == zone)
            {
                return;
            }

            zone.zoneActionManager.zoneButton.gameObject.AddComponent<UITutorialTargetManual>().SetId(_id);
        }

        private void OnDrawGizmos()
        {
            Gizmos.color = Color.blue;
            // Draws nested blue and white spheres as the editor marker for the target position.
            Gizmos.DrawSphere(transform.position, 0.6f);

            Gizmos.color = Color.white;
            Gizmos.DrawSphere(transform.position, 0.4f);
            Gizmos.DrawIcon(transform.position, "spawn", true);
        }
    }
}
