/*
 * Abstract Unity component that serves as the base for a mission goal. It holds a serialized
 * description id, done and failed flags, and a completed-versus-required count. It also offers
 * overridable hooks for game start, activation, termination, completion and restoring counts after
 * a load. Subclasses can raise OnChnage only by calling NotifyChange.
 */
using System;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Missions
{
    public abstract class MissionGoal : MonoBehaviour, IMissionGoal
    {
        public abstract MissionGoalType GoalType { get; }

        [Space(5), SerializeField]
        private string _descriptionLocalizeID;

        public string DescriptionId
        {
            get { return _descriptionLocalizeID; }
        }

        public bool IsDone { get; protected set; }
        public bool IsFailed { get; protected set; }

        public int GoalToReachCount { get; protected set; }
        public int GoalCompletedCount { get; protected set; }

        public event Action OnChnage;


        public virtual string GoalCountToDisplay
        {
            // With 2 completed out of 5 required, this yields "2/5".
            get { return String.Format("{0}/{1}", GoalCompletedCount, GoalToReachCount); }
        }

        public virtual void InitOnGameStart()
        {
        }
        public virtual void InitOnGoalActivation()
        {
        }

        public virtual void Terminate()
        {
        }

        /// <summary>
        /// Only overwrites the two counts; it neither notifies listeners nor touches IsDone or
        /// IsFailed.
        /// </summary>
        public virtual void SetAfterLoad(int completedCount, int toReachCount)
        {
            GoalToReachCount = toReachCount;
            GoalCompletedCount = completedCount;
        }

        public virtual Vector2[] GetGoalPositions()
        {
            return new Vector2[] { };
        }

        protected virtual void NotifyChange()
        {
            if (OnChnage != null)
            {
                OnChnage();
            }
        }

        public virtual void CompleteGoal()
        {
        }
    }
}
