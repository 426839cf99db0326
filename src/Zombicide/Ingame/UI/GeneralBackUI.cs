/*
 * Holds the mission goal display of the back UI layer, which UIObjectiveBarVisibilityController
 * reaches through this property.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class GeneralBackUI : MonoBehaviour
    {
        [SerializeField]
        private MissionGoalDisplay _missionGoalDisplay;

        public MissionGoalDisplay MissionGoalDisplay
        {
            get { return _missionGoalDisplay; }
        }

    }
}
