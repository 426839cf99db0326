/*
 * In Awake, gathers the tutorial step components on this object's direct children, in hierarchy
 * order, and exposes them as a list.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.UI.Tutorial;
using UnityEngine;

namespace Selrolor.Zombicide.LevelEditor
{
    /// <summary>
    /// This class is used to manage tutorial steps on board runtime.
    /// </summary>
    public class BoardTutorialStepsSetter : MonoBehaviour
    {
        private List<UITutorialStep> tutorialSteps = new List<UITutorialStep>();

        public List<UITutorialStep> TutorialSteps
        {
            get { return tutorialSteps; }
        }

        private void Awake()
        {
            foreach (Transform element in transform)
            {
                // Children without a step component are skipped, and grandchildren are not
                // searched.
                UITutorialStep uiTutorialStep = element.GetComponent<UITutorialStep>();
                if (uiTutorialStep != null)
                {
                    tutorialSteps.Add(uiTutorialStep);
                }
            }
        }

    }
}
