/*
 * Exposes tutorial steps assigned in the inspector, returning the serialized array itself rather
 * than a copy.
 */
using Selrolor.Zombicide.UI.Tutorial;
using UnityEngine;

namespace Selrolor.Zombicide
{
    public class TutorialStepsSetter : MonoBehaviour
    {
        [SerializeField]
        private UITutorialStep[] _tutorialSteps;

        public UITutorialStep[] TutorialSteps
        {
            get { return _tutorialSteps; }
        }
    }
}
