/*
 * Times each tutorial step and logs the duration to Amplitude when the step closes. Handlers are
 * attached in OnEnable and removed in OnDisable. Update adds frame time only while a step is
 * active.
 */
using Selrolor.Zombicide.Services.AmplitudeSDK.Events;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Handlers
{
  public class AmplitudeTutorialEventHandler : AmplitudeEventHandler
  {
    private float timeOnStep;
    private bool isStepActive;

    void OnEnable()
    {
      TutorialManager.OnTutorialStepEnabled += OnTutorialStepEnabled;
      TutorialManager.OnTutorialStepDisabled += OnTutorialStepDisabled;
    }

    void OnDisable()
    {
      TutorialManager.OnTutorialStepEnabled -= OnTutorialStepEnabled;
      TutorialManager.OnTutorialStepDisabled -= OnTutorialStepDisabled;
    }

    private void OnTutorialStepEnabled(UI.Tutorial.UITutorialStep tutorialStep)
    {
      timeOnStep = 0;
      isStepActive = true;
    }

    private void OnTutorialStepDisabled(UI.Tutorial.UITutorialStep tutorialStep)
    {
      AmplitudeTutorialStepEvent amplitudeTutorialStepEvent = new AmplitudeTutorialStepEvent();
      amplitudeTutorialStepEvent.TutorialStep = tutorialStep;
      // The cast truncates, so 4.9 seconds is logged as 4.
      amplitudeTutorialStepEvent.TimeOnStep = (int) timeOnStep;
      amplitudeTutorialStepEvent.LogEvent();
      
      // A disable with no matching enable therefore logs 0.
      timeOnStep = 0;
      isStepActive = false;
    }

    private void Update()
    {
      if(!isStepActive)
        return;
      
      // deltaTime follows Time.timeScale, so time spent paused at scale 0 is not counted.
      timeOnStep += UnityEngine.Time.deltaTime;
    }
  }
}
