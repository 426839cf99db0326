/*
 * Holds the mission position slots for one chapter layout and can return their world positions in
 * the same order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Chapters
{
    public class UIChapterMissionsPositions : MonoBehaviour
    {
        [SerializeField]
        public RectTransform[] MissionPositions;

        public List<Vector3> GetMissionPositions()
        {
            var result = new List<Vector3>();
            
            foreach (var missionPosition in MissionPositions)
            {
                // Uses world-space positions, so the results change whenever the layout moves.
                result.Add(missionPosition.transform.position);
            }
            
            return result;
        }
    }
}
