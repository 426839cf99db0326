/*
 * One mission goal with target and completed counts, done or failed state, and board positions;
 * SetAfterLoad restores both counts from saved data.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Missions
{
	public interface IMissionGoal
	{
		string DescriptionId { get; }
		bool IsDone { get; }
		bool IsFailed { get; }
		int GoalToReachCount { get; }
		int GoalCompletedCount { get; }
		MissionGoalType GoalType { get; }

		string GoalCountToDisplay { get; }

		void InitOnGameStart();
		void InitOnGoalActivation();
		void Terminate();
		void CompleteGoal();
		void SetAfterLoad(int completedCount, int toReachCount);
		Vector2[] GetGoalPositions();
		}
}
