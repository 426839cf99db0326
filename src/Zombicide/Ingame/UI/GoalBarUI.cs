/*
 * Shows one flag per mission objective and marks the collected ones. SetUp must be called first:
 * it takes the first flags from the serialized pool and records how many are done. OnGoalReached
 * then marks the next flag in sequence.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class GoalBarUI : MonoBehaviour
    {
        [SerializeField]
        private Transform bgTransform;
        [SerializeField]
        private FlagIconUI[] flagIcons;

        private FlagIconUI[] inGameFlags;
        private int count;

        private float startScale = 0.1f;
        private float stepScale = 0.3f;

        /// <summary>
        /// Example: SetUp(5, 2) activates flags 0 to 4, marks flags 0 and 1 collected and sets
        /// count to 2, so the next OnGoalReached marks flag 2. The serialized pool must hold at
        /// least objectives entries.
        /// </summary>
        public void SetUp(int objectives, int doneObjectives)
        {
            inGameFlags = new FlagIconUI[objectives];

            for(int i = 0; i < objectives; i++)
            {
                inGameFlags[i] = flagIcons[i];
                inGameFlags[i].gameObject.SetActive(true);
                inGameFlags[i].SetCollected(i < doneObjectives);
            }

            count = doneObjectives;
        }

        /// <summary>
        /// Does nothing until SetUp has built the in-game flag list.
        /// </summary>
        public void OnGoalReached()
        {
            if (inGameFlags == null)
                return;

            inGameFlags[count].SetCollected(true);
            
            count++;
        }
    }
}
