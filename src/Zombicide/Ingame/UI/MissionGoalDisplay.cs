/*
 * Displays the current mission goal: its localized text, counter, number, icon and the flag bar.
 * SetUp fills everything from the given goal and subscribes to the mission manager. Progress on a
 * goal refreshes only the counter. A new goal fires the Update animation and stores the next goal
 * as pending, for the public step methods to apply. IsWorking stays true while either kind of
 * update runs, and UIObjectiveBarVisibilityController waits on it before moving the bar.
 */
using DG.Tweening;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    [RequireComponent(typeof(Animator))]
    public class MissionGoalDisplay : MonoBehaviour, IBoardWorker
    {
        private const string NO_GOAL_LOCALIZATION_ID = "lo_ig_mission_goal_mission_done";

        private const string ANIMATOR_TRIGGER_SHOW = "Show";
        private const string ANIMATOR_TRIGGER_UPDATE = "Update";
        private const string ANIMATOR_TRIGGER_RESET = "Reset";

        [SerializeField]
        private GoalBarUI _goalBar;

        [SerializeField]
        private UIMissionGoalIcon _goalIcon;

        [SerializeField]
        private UIFormatedText _goalText;
        [SerializeField]
        private GoalCounter _goalCounter;

        [SerializeField]
        private Text _goalNumber;

        [SerializeField]
        private Button _barButton;

        /// <summary>
        /// Set once SetUp has completed, so OnEnable only resets the animator after real content
        /// exists.
        /// </summary>
        private bool _setUp;
        private Animator _animator;

        /// <summary>
        /// Pending goal state applied by UpdateGoalTitleAndCounter and UpdateGoalIcon;
        /// _updatedGoalNumber is one-based.
        /// </summary>
        private IMissionGoal _updatedGoal;
        private int _updatedGoalNumber;
        private int _updatedGoalProgress;
        
        private MissionManager _missionManager;

        /// <summary>
        /// Cached delegate, so the same instance can be added to and removed from the counter's
        /// event.
        /// </summary>
        private System.Action _stopWorking;

        public bool IsWorking { get; private set; }

        private void Awake()
        {
            _animator = GetComponent<Animator>();
            // The counter starts hidden until ShowGoalCounter is called.
            _goalCounter.Hide();
        }

        private void OnEnable()
        {
            if (_setUp)
            {
                _animator.SetTrigger(ANIMATOR_TRIGGER_RESET);
            }
        }

        public void SetUp(MissionManager manager, IMissionGoal currentGoal,
            int goalsCount, int goalNumber, int goalProgress)
        {
            // With the objective bar turned off, the display hides and nothing is subscribed, so
            // later goal events do not reach it.
            if (!BoardGameController.Instance.Settings.ObjectiveBarEnabled)
            {
                gameObject.SetActive(false);
                return;
            }

            // Removing first keeps repeated SetUp calls from stacking click handlers.
            _barButton.onClick.RemoveListener(BoardGameController.Instance.MissionManager.ShowObjectives);
            _barButton.onClick.AddListener(BoardGameController.Instance.MissionManager.ShowObjectives);
            // goalNumber is one-based, so the goals before it count as done: goal 3 of 5 shows
            // flags 0 and 1 collected.
            _goalBar.SetUp(goalsCount, goalNumber - 1);

            _goalText.format = LocalizationManager.Localize(currentGoal.DescriptionId);
            _goalText.Format(currentGoal.GoalToReachCount);

            _goalCounter.Refresh(currentGoal.GoalCountToDisplay);
            _goalNumber.text = goalNumber + ".";

            _goalIcon.Refresh(currentGoal);

            gameObject.SetActive(true);

            _animator.SetTrigger(ANIMATOR_TRIGGER_SHOW);

            _updatedGoal = currentGoal;
            _updatedGoalNumber = goalNumber;
            _updatedGoalProgress = goalProgress;

            _setUp = true;

            _stopWorking = () => { IsWorking = false;};

            _missionManager = manager;
            // Progress on the same goal refreshes only the counter; a new goal runs the full
            // Update sequence.
            _missionManager.OnCurrentGoalUpdated += () => { Refresh(false);};
            _missionManager.OnNewMissionGoal += () => { Refresh(true);};
            
            UIContainer<IMissionGoal>.InstallInChildren(this, _updatedGoal);
        }

        private void Refresh(bool goalDone)
        {
            // After the last goal the pending goal can be null, and further updates are then
            // ignored.
            if (_updatedGoal == null) return;

            IsWorking = true;

            if (goalDone)
            {
                // The counter first shows the finished goal's final count. The pending fields then
                // switch to the manager's current goal, whose index is converted to one-based.
                _goalCounter.Refresh(_updatedGoal.GoalCountToDisplay);
                _animator.SetTrigger(ANIMATOR_TRIGGER_UPDATE);
                _updatedGoal = _missionManager.CurrentGoal;
                _updatedGoalNumber = _missionManager.CurrentGoalIndex + 1;
                _updatedGoalProgress = _missionManager.CurrentGoal != null ? _missionManager.CurrentGoal.GoalCompletedCount : 0;
            }
            else
            {
                // IsWorking clears when the counter reports back, either at once or after its
                // update animation.
                _goalCounter.OnCounterUpdated += _stopWorking;
                _goalCounter.Refresh(_updatedGoal.GoalCountToDisplay);
            }
        }

        public void ShowGoalCounter()
        {
            _goalCounter.Show();
        }

        public void UpdateGoalBar()
        {
            _goalBar.OnGoalReached();
        }

        public void UpdateGoalTitleAndCounter()
        {
            if (_updatedGoal != null)
            {
                _goalText.format = LocalizationManager.Localize(_updatedGoal.DescriptionId);
                _goalText.Format(_updatedGoal.GoalToReachCount);
                _goalCounter.Refresh(_updatedGoal.GoalCountToDisplay);
            }
            else
            {
                // With no goal left, the title shows the mission-done text and the goal number is
                // blanked.
                _goalText.text = LocalizationManager.Localize(NO_GOAL_LOCALIZATION_ID);
            }

            _goalNumber.text = _updatedGoal != null ? _updatedGoalNumber + "." : string.Empty;
            UIContainer<IMissionGoal>.InstallInChildren(this, _updatedGoal);
        }

        public void UpdateGoalIcon()
        {
            _goalIcon.Refresh(_updatedGoal);
        }

        public void AnimationDone()
        {
            // Ends either kind of update and detaches the progress callback, so it does not fire
            // on later counter updates.
            _goalCounter.OnCounterUpdated -= _stopWorking;
            IsWorking = false;
        }
    }
}
