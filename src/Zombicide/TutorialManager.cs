/*
 * Runs the tutorial: it holds the UITutorialStep definitions, turns incoming triggers into active
 * steps, and shows at most one step at a time through the UITutorialLayerManager. ResolveTrigger
 * queues triggers, closes the shown step when its disable condition matches, and collects steps
 * whose enable condition matches. EnableStep then shows the first active step and continues in a
 * coroutine that records Started, finds the target UI and places the highlight and pointer.
 * DisableStep records Finished, tears the display down and raises step_disabled so the next active
 * step can follow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Tutorials;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Tutorial;
using Selrolor.Zombicide.UI.Tutorial;
using UnityEngine;
using UnityEngine.UI;

using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide
{
	public class TutorialManager
	{
		public static event Action<UITutorialStep> OnTutorialStepEnabled;
		public static event Action<UITutorialStep> OnTutorialStepDisabled;
		
		protected UITutorialLayerManager _tutorialLayerManager;
		protected List<UITutorialStep> _tutorialSteps = new List<UITutorialStep>();
		protected List<UITutorialStep> _activeSteps = new List<UITutorialStep>();
		protected UITutorialStep _currentlyDisplayed;
		/// <summary>
		/// Set only while step_disabled is being resolved, so that CurrentlyDisplayedStep still
		/// reports the step just closed to code reacting to that trigger.
		/// </summary>
		protected UITutorialStep _currentlyDisabled;
		/// <summary>
		/// Non-null while ResolveTrigger is working; a nested call sees it and only enqueues its
		/// trigger instead of processing it recursively.
		/// </summary>
		protected TutorialTrigger? currentTrigger;
		/// <summary>
		/// Pending triggers; a trigger that is already waiting here is not queued a second time.
		/// </summary>
		protected readonly Queue<TutorialTrigger> triggersQueue = new Queue<TutorialTrigger>(capacity:4);
		/// <summary>
		/// The running enable coroutine, kept so that DisableStep(step) can stop it; it is cleared
		/// once the coroutine reaches the highlight step.
		/// </summary>
		protected IEnumerator _enableStepCoroutine;
		
		protected Transform _targetUI;
		protected Button _targetButton;

		protected bool _isInitialized;

		public TutorialManager(UITutorialLayerManager layerManager)
		{
			_tutorialLayerManager = layerManager;
			
			Parameters.PropertyChanged += OnParametersPropertyChanged;
		}

		~TutorialManager()
		{
			Parameters.PropertyChanged -= OnParametersPropertyChanged;
		}

		public IEnumerable<UITutorialStep> ActiveSteps { get { return _activeSteps; } }
		public IEnumerable<UITutorialStep> TutorialSteps { get { return _tutorialSteps; } }
		public Transform TargetUI { get { return _targetUI; } }
		public Button TargetButton { get { return _targetButton; } }
		public UITutorialStep CurrentlyDisplayedStep { get { return _currentlyDisabled ?? _currentlyDisplayed; } }
		public UITutorialLayerManager TutorialLayerManager { get { return _tutorialLayerManager; } }
		
		/// <summary>
		/// Null when no BackendManager instance exists; state lookups then return Undefined and
		/// state writes do nothing.
		/// </summary>
		public virtual ITutorialStepsState StepsStates { get { return Singleton<BackendManager>.Instance != null ? Singleton<BackendManager>.Instance.Data.Tutorial : null; } }

		public bool IsAnyActive()
		{
			return _activeSteps.Count > 0;
		}

		public virtual void Trigger(TutorialTrigger trigger)
		{
			ResolveTrigger(trigger);
		}

		/// <summary>
		/// Acts only on the step that is currently shown; any other step is ignored. The step is
		/// also removed from both lists, so this manager cannot activate it again.
		/// </summary>
		public virtual void DisableStep(UITutorialStep step)
		{
			if (_currentlyDisplayed == step) {
				if (_enableStepCoroutine != null) {
					BackendCoroutines.StopCoroutine(_enableStepCoroutine);
					_enableStepCoroutine = null;
				}
				_activeSteps.Remove(step);
				_tutorialSteps.Remove(step);
				DisableStep();
			}
		}

		/// <summary>
		/// Runs once, on the first resolved trigger. It prunes IfNotFinished steps whose backend
		/// state has the Finished flag and IfNotStarted steps whose state has the Started flag. An
		/// ungrouped step is removed directly, while a grouped one only records its GroupId. The
		/// loop runs backwards so that removals keep the remaining indices valid.
		/// </summary>
		protected virtual void Initialize()
		{
			_isInitialized = true;

			//Step is blocked by backend tutorial state.
			if (StepsStates != null) {
				var finishedGroups = new HashSet<string> ();
				for (int i = _tutorialSteps.Count - 1; i >= 0; i--) {
					var step = _tutorialSteps [i];
					var state = GetStepState(step);
					var removable = (step.repeating == UITutorialStepRepeating.IfNotFinished && (state & BackendTutorialStepStates.Finished) == BackendTutorialStepStates.Finished) 
					                || (step.repeating == UITutorialStepRepeating.IfNotStarted && (state & BackendTutorialStepStates.Started) == BackendTutorialStepStates.Started);

					if (removable) {
						if(string.IsNullOrEmpty(step.GroupId))
						{
							_tutorialSteps.RemoveAt (i);
						}
						else
						{
							finishedGroups.Add(step.GroupId);
						}						
					}
				}
				
				// Second pass: removes every step whose group was recorded, so one done member
				// drops the whole group.
				for (int i = _tutorialSteps.Count - 1; i >= 0; i--) {
					var step = _tutorialSteps [i];
					bool remove = finishedGroups.Contains(step.GroupId);
					if(remove)
						_tutorialSteps.RemoveAt (i);
				}
			}
		}

		/// <summary>
		/// Triggers are ignored while Parameters.DisabledTutorial is set or no steps remain. The
		/// inner loop drains the queue. The outer loop exists because showing a step can queue more
		/// triggers. For example, trigger X activates step A while nothing is shown. A is enabled
		/// with currentTrigger set to no_trigger, so any step_enabled raised during EnableStep is
		/// only queued, and the outer loop then drains it.
		/// </summary>
		protected virtual void ResolveTrigger(TutorialTrigger trigger)
		{
			// disable tutorial if ui button disable it
			if (Parameters.DisabledTutorial) {
				return;
			}
			
			// initialize tutorial state on first step
			if (_isInitialized == false) {
				Initialize();
			}
			
			// no tutorial steps to display
			if (_tutorialSteps.Count <= 0) 
				return;
			
			if(triggersQueue.Contains(trigger))
				return;
			
			triggersQueue.Enqueue(trigger);
			
			// resolving trigger already (probably recursion call)
			if(currentTrigger.HasValue)
				return;
			
			while (triggersQueue.Count != 0) 
			{
				while (triggersQueue.Count != 0)
				{
					currentTrigger = triggersQueue.Dequeue();
					trigger = currentTrigger.Value;
				
					// check if current step is waiting for this trigger to disable itself
					if (null != _currentlyDisplayed) 
					{
						var step = _currentlyDisplayed;
						// For custom_trigger the trigger value alone is not enough: the step's
						// custom trigger object must also report IsTriggered. Any other trigger
						// must match exactly.
						bool disableStep = (step.disableTrigger != TutorialTrigger.custom_trigger && step.disableTrigger == trigger) ||
						                   (step.disableTrigger == TutorialTrigger.custom_trigger && (null != step.disableCustomTrigger && step.disableCustomTrigger.IsTriggered));
						if (disableStep) {
							DisableStep(_currentlyDisplayed);
						}
					}
				
					// check if any other step is waiting for this trigger to activate itself
					for (int i = 0; i < _tutorialSteps.Count; i++) 
					{
						var step = _tutorialSteps [i];
						bool enableStep = (step.enableTrigger != TutorialTrigger.custom_trigger && step.enableTrigger == trigger) ||
							(step.enableTrigger == TutorialTrigger.custom_trigger && (null != step.enableCustomTrigger && step.enableCustomTrigger.IsTriggered));

						// A grouped step activates every step sharing its GroupId at once, in list
						// order.
						if (enableStep && false == _activeSteps.Contains (step))
						{
							if (string.IsNullOrEmpty (step.GroupId))
							{
								_activeSteps.Add (step);
							} 
							else 
							{
								for (int k = 0; k < _tutorialSteps.Count; k++) 
								{
									if (string.Equals (_tutorialSteps [k].GroupId, step.GroupId)) 
									{
										_activeSteps.Add (_tutorialSteps [k]);
									}
								}
							}
						}
					}
					
					// TriggerFired listeners see every dequeued trigger, whether or not it changed
					// a step.
					NotifyTriggerFired(this, trigger);
				}
			
				// Only the first active step is shown. The others wait in _activeSteps until the
				// shown one is disabled, which also removes it from that list.
				if (_activeSteps.Count > 0 && null == _currentlyDisplayed) 
				{
					currentTrigger = TutorialTrigger.no_trigger;
					EnableStep(_activeSteps[0]);
				}
				
				currentTrigger = null;
			}
		}

		/// <summary>
		/// Enables the step.
		/// </summary>
		/// <param name="step">Step.</param>
		protected virtual void EnableStep(UITutorialStep step)
		{	
			if (null == _tutorialLayerManager) {
				return;
			}

			_currentlyDisplayed = step;

			_tutorialLayerManager.OnLayerClicked -= ScreenClicked;
			_tutorialLayerManager.OnLayerClicked += ScreenClicked;

			_tutorialLayerManager.OnDialogHided -= DialogHided;
			_tutorialLayerManager.OnDialogHided += DialogHided;

			if (step.displayLockLayer) {
				_tutorialLayerManager.EnableOverlay(step.layerTransparent);
			}
			
			if (step.showMessage) {
				_tutorialLayerManager.EnableMessage(step);
			}

			if (step.showDialog) {
				_tutorialLayerManager.EnableDialog(step);
			}
			
			_enableStepCoroutine = EnableStepCoroutine(step);
			if (_enableStepCoroutine != null)
			{
				BackendCoroutines.StartCoroutine (_enableStepCoroutine);				
			}
		}
		
		/// <summary>
		/// Order matters: listeners are told first, then repeat handling runs, then step_enabled is
		/// resolved and Started is written, and finally the target is found and hooked up. A
		/// grouped step counts as repeated if any state-tracked member of its group is Started or
		/// Finished. An ungrouped step counts only if it tracks state itself.
		/// </summary>
		protected virtual IEnumerator EnableStepCoroutine(UITutorialStep step)
		{
			if (OnTutorialStepEnabled != null) 
			{
				OnTutorialStepEnabled(_currentlyDisplayed);
			}

			var isRepeated = false;
			if (string.IsNullOrEmpty (step.GroupId)) 
			{
				isRepeated = step.trackState && IsStepRepeated (step);
			} 
			else 
			{
				for (int i = _tutorialSteps.Count - 1; i >= 0; i--) 
				{
					if (step.GroupId == _tutorialSteps [i].GroupId && _tutorialSteps [i].trackState) 
					{
						isRepeated = IsStepRepeated (_tutorialSteps [i]);
						if (isRepeated) 
						{
							break;
						}
					}
				}
			}
			
			// A repeated step runs OnRepeatStep and waits one frame before continuing.
			if (isRepeated) 
			{
				step.OnRepeatStep.Invoke();
				yield return null;
			}

			ResolveTrigger(TutorialTrigger.step_enabled);
			SetStepState (step, BackendTutorialStepStates.Started);

			step.OnEnableTrigger.Invoke();

			// The target may not exist yet, so the lookup is retried once after one frame; after
			// that, a null target is passed on as is.
			_targetUI = UITutorialTarget.FindTargetUI(step.uiTargetID, false);
			if (_targetUI == null) {
				yield return null;
				_targetUI = UITutorialTarget.FindTargetUI(step.uiTargetID, false);
			}

			_enableStepCoroutine = null;
			_tutorialLayerManager.EnableHiglightElement(_targetUI);

			// A step closed by clicking its target needs a Button among the target's children;
			// without one, the step is logged and disabled at once. Format arguments are {0} the
			// step Id, {1} the active count and {2} the uiTargetID; the doubled braces print
			// literal braces.
			if (step.disableTrigger == TutorialTrigger.target_ui_clicked) 
			{
				var button = _targetUI != null ? _targetUI.GetComponentInChildren<Button> () : null;
				if (null == button) {
					Debug.LogWarningFormat(_currentlyDisplayed, "[Tutorial] Target UI button {{{2}}} is not found step {{{0}}} will be force to disable ({1} steps in queue)", _currentlyDisplayed.Id, _activeSteps.Count, step.uiTargetID);
					DisableStep(_currentlyDisplayed);
					yield break;
				} else {
					button.onClick.AddListener(TargetUIClicked);
					_targetButton = button;
				}
			}

			// The pointer goes to the hooked-up button if there is one, otherwise to the target
			// itself.
			_tutorialLayerManager.EnablePointer(step, _targetButton != null ? _targetButton.transform : _targetUI);

			if (step.stepController != null) {
				step.stepController.OnStepEnable(this, step);
			}
		}
		
		/// <summary>
		/// Returns Undefined when the step or the backend state is missing.
		/// </summary>
		public BackendTutorialStepStates GetStepState(UITutorialStep step)
		{
			if (null == step) {
				return BackendTutorialStepStates.Undefined;
			}
			
			if (StepsStates == null) {
				return BackendTutorialStepStates.Undefined;
			}
			
			return StepsStates.GetStepState (step.Id);
		}

		/// <summary>
		/// True when the backend has the step as Started or Finished; Undefined counts as not
		/// repeated.
		/// </summary>
		public bool IsStepRepeated(UITutorialStep step)
		{
			var currentStepState = GetStepState(step);
			return (currentStepState == BackendTutorialStepStates.Started ||
					currentStepState == BackendTutorialStepStates.Finished);
		}

		/// <summary>
		/// Writes only for state-tracked steps and never lowers the stored value. If the stored
		/// state already compares greater than or equal to the requested one, nothing is written.
		/// </summary>
		public void SetStepState(UITutorialStep step, BackendTutorialStepStates stepState)
		{
			if (null == step) {
				return;
			}

			if (false == step.trackState) {
				return;
			}

			if (StepsStates == null) {
				return;
			}
			
			if (StepsStates.GetStepState (step.Id) >= stepState) {
				return;
			}

			StepsStates.SetStepState (step.Id, stepState);
		}

		/// <summary>
		/// Steps run in this order: the step's callback, listeners, the Finished state, the
		/// controller, the button unhook, then layer teardown. _currentlyDisplayed is cleared
		/// before step_disabled is resolved, so that resolution can already show the next active
		/// step.
		/// </summary>
		protected virtual void DisableStep()
		{
			if (null == _tutorialLayerManager) {
				return;
			}
			
			if (null == _currentlyDisplayed) {
				return;
			}

			_currentlyDisplayed.OnDisableTrigger.Invoke();

			if (OnTutorialStepDisabled != null) 
			{
				OnTutorialStepDisabled(_currentlyDisplayed);
			}
			SetStepState (_currentlyDisplayed, BackendTutorialStepStates.Finished);

			if (_currentlyDisplayed != null && _currentlyDisplayed.stepController != null) {
				_currentlyDisplayed.stepController.OnStepDisable(this);
			}

			if (_targetButton != null) {
				_targetButton.onClick.RemoveListener(TargetUIClicked);
			}
			_targetButton = null;

			_tutorialLayerManager.Disable(_currentlyDisplayed.disableDialogueOnDisable);
			_currentlyDisabled = _currentlyDisplayed;
			_currentlyDisplayed = null;

			ResolveTrigger(TutorialTrigger.step_disabled);
			
			_currentlyDisabled = null;
		}
		
		public static event Action<TutorialManager, TutorialTrigger> TriggerFired;
		
		private static void NotifyTriggerFired(TutorialManager manager, TutorialTrigger trigger)
		{
			if (TriggerFired != null)
			{
				TriggerFired(manager, trigger);
			}
		}

		/// <summary>
		/// These layer and button callbacks turn user input into the matching triggers.
		/// </summary>
		private void ScreenClicked()
		{
			ResolveTrigger(TutorialTrigger.screen_clicked);
		}

		private void TargetUIClicked()
		{
			ResolveTrigger(TutorialTrigger.target_ui_clicked);
		}

		private void DialogHided()
		{
			ResolveTrigger(TutorialTrigger.dialog_hided);
		}
		
		/// <summary>
		/// Runs on any Parameters change but acts only when the tutorial is disabled: all steps are
		/// dropped and the shown step is closed.
		/// </summary>
		private void OnParametersPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (false == Parameters.DisabledTutorial) return;
			_activeSteps.Clear();
			_tutorialSteps.Clear();
			if (null != _currentlyDisplayed)
				DisableStep(_currentlyDisplayed);
		}
	}
}
