using System.Collections.Generic;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Tutorials;
using Selrolor.Zombicide.Tutorial;

namespace Selrolor.Zombicide.Ingame.Tutorial
{
	/// <summary>
	/// Tutorial step states kept in the board auto-save, keyed by step id.
	/// </summary>
	public class BoardTutorialAutoSave : ITutorialStepsState
	{
		public Dictionary<string, BackendTutorialStepStates> StepsStates { get; private set; }

		public BoardTutorialAutoSave(AutoSaveTutorialData autoSaveData)
		{
			// A missing save or a null map starts with an empty dictionary, so StepsStates is
			// never null after construction.
			StepsStates = autoSaveData?.StepsStates != null ? autoSaveData.StepsStates : new Dictionary<string, BackendTutorialStepStates>();
		}

		/// <summary>
		/// Gets the value associated with the specified key, if there is no return Undefined.
		/// </summary>
		/// <param name="stepId">Key.</param>
		/// <returns>The state for the tutorial step.</returns>
		public BackendTutorialStepStates GetStepState(string stepId)
		{
			if (string.IsNullOrEmpty(stepId))
			{
				return BackendTutorialStepStates.Undefined;
			}

			return BackendHelpers.GetValueSafely(StepsStates, stepId, BackendTutorialStepStates.Undefined);
		}

		/// <summary>
		/// Sets the step state by the specified key, if state is Undefined nothing is changed.
		/// If already has the state do nothing otherwise override the state.
		/// </summary>
		/// <param name="stepId">Key.</param>
		/// <param name="stepState">State.</param>
		public void SetStepState(string stepId, BackendTutorialStepStates stepState)
		{
			if (string.IsNullOrEmpty(stepId))
			{
				return;
			}

			// Undefined is never stored; GetStepState already returns it for any id that has no
			// entry.
			if (BackendTutorialStepStates.Undefined == stepState)
			{
				return;
			}

			var currentStateFromIngame = GetStepState(stepId);
			if (stepState == currentStateFromIngame)
			{
				return;
			}

			StepsStates[stepId] = stepState;
		}
	}
}
