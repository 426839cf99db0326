/*
 * Keeps one UI pointer per position of the current mission goal. It shows itself on player turns
 * and hides on zombie turns. Once the game starts, it rebuilds the pointers whenever the mission
 * manager reports a new or updated goal. Pointers are created on demand and reused, never
 * destroyed.
 */
namespace Selrolor.Zombicide.Ingame.UI
{
    using System.Collections.Generic;
    using UnityEngine;

    public class UIObjectivesPointerController : MonoBehaviour
    {
        [SerializeField]
        private RectTransform pointingArea;
        [SerializeField]
        private UIObjectivePointer pointerPrefab;

        private Ingame.Missions.MissionManager missionManager;
        private List<UIObjectivePointer> pointers = new List<UIObjectivePointer>();

        private void Start()
        {
            BoardGameController.Instance.OnGameStart += Init;
            BoardGameController.Instance.OnPlayerTurnStart += () => { gameObject.SetActive(true); };
            BoardGameController.Instance.OnZombieTurnStart += () => { gameObject.SetActive(false); };
        }

        private void Init()
        {
            missionManager = BoardGameController.Instance != null ? BoardGameController.Instance.MissionManager : null;

            missionManager.OnNewMissionGoal += SetUpPointers;
            missionManager.OnCurrentGoalUpdated += SetUpPointers;

            SetUpPointers();
        }

        private void SetUpPointers()
        {
            var goal = missionManager.CurrentGoal;
            if(goal == null)
            {
                // With no current goal, the existing pointers keep their last state.
                return;
            }

            // Goal types outside the pointed list yield no positions, which hides every pointer.
            Vector2[] positions = IsGoalToPoint(goal) ? goal.GetGoalPositions() : new Vector2[0];

            // The list only grows. With 2 pointers and 3 positions, one pointer is created and all
            // three are shown. A later goal with 1 position shows pointer 0 and hides pointers 1
            // and 2.
            if(pointers.Count < positions.Length)
            {
                var newCount = positions.Length - pointers.Count;
                CreateNewPointers(newCount);
            }
            
            for(int i = 0; i < pointers.Count; ++i)
            {
                if(i >= positions.Length)
                {
                    pointers[i].Hide();
                    continue;
                }
                pointers[i].Show(goal, positions[i]);
            }
        }

        private bool IsGoalToPoint(Ingame.Missions.IMissionGoal missionGoal)
        {
            return missionGoal.GoalType == default(MissionGoalType)
                || missionGoal.GoalType == MissionGoalType.collect_food
                || missionGoal.GoalType == MissionGoalType.find_clues
                || missionGoal.GoalType == MissionGoalType.rescue_survivor
                || missionGoal.GoalType == MissionGoalType.clear_area
                || missionGoal.GoalType == MissionGoalType.reach_exit;
        }

        private void CreateNewPointers(int count = 1)
        {
            for(int i = 0; i < count; ++i)
            {
                // Parented under pointingArea so that Init picks that rect up as the pointer's
                // area.
                var newPointer = Instantiate(pointerPrefab, Vector3.zero, Quaternion.identity, pointingArea.transform);
                newPointer.Init();
                pointers.Add(newPointer);
            }
        }
    }
}
