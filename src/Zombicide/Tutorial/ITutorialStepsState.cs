/*
 * Gets and sets the backend tutorial step state, keyed by a step identifier string.
 */
using Selrolor.Zombicide.Backend.Tutorials;

namespace Selrolor.Zombicide.Tutorial
{
	public interface ITutorialStepsState
	{
        BackendTutorialStepStates GetStepState(string stepId);
        void SetStepState(string stepId, BackendTutorialStepStates stepState);
    }
}
