/*
 * Base for per-step scripts: TutorialManager calls OnStepEnable when a step finishes enabling and
 * OnStepDisable while disabling it.
 */
using Selrolor.Zombicide.UI.Tutorial;
using UnityEngine;

namespace Selrolor.Zombicide
{
	public abstract class TutorialStepController : MonoBehaviour
	{
		public abstract void OnStepEnable(TutorialManager manager, UITutorialStep step);
		public abstract void OnStepDisable(TutorialManager manager);
	}
}
