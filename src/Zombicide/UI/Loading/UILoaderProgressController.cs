/*
 * Drives a loading screen's percentage counter by scaling the injected loader progress onto a
 * 0–100 slider counter, and raises UnityEvents for start, reset, change and completion. Start
 * wires the listeners, resets the counter and then polls once per real-time second, pushing a new
 * target whenever the scaled progress differs from the target already set. Completion is checked
 * after every loader, scene, progress or counter change. It fires only when the project loader,
 * the scene loader and the progress all report done and the counter's current value has reached
 * 100. OnDestroy removes the same listeners that Start added.
 */
using System.Collections;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.Loading.Progress;
using Selrolor.Zombicide.UI.Effects;
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI.Loading
{
    public class UILoaderProgressController : MonoBehaviour
    {
        /// <summary>
        /// Any of the three injected services may be null. Every use is null-guarded, and while one
        /// is missing IsDone stays false.
        /// </summary>
        [Zenject.Inject] private LoaderProgress loaderProgress;
        [Zenject.Inject] private ProjectLoader projectLoader;
        [Zenject.Inject] private SceneLoader sceneLoader;

        [SerializeField] private UnityEvent onChange;
        [SerializeField] private UnityEvent onComplete;
        [SerializeField] private UnityEvent onReset;
        [SerializeField] private UnityEvent onStart;

        [SerializeField] private UISliderCounterEffect uiSliderCounterEffect;
        /// <summary>
        /// Progress is scaled into the range [min, max], which with these values is 0..100.
        /// </summary>
        private int SLIDER_COUNTER_EFFECT_MIN_COUNT = 0;
        private int SLIDER_COUNTER_EFFECT_MAX_COUNT = 100;

        public UnityEvent OnChange => onChange;
        public UnityEvent OnComplete => onComplete;
        public UnityEvent OnStart => onStart;
        public UnityEvent OnReset => onReset;

        /// <summary>
        /// All four conditions must hold, so a missing loader or counter effect keeps onComplete
        /// from ever firing.
        /// </summary>
        private bool IsDone()
        {
            var isProjectLoaderDone = (projectLoader != null) && projectLoader.IsDone;
            var isSceneLoaderDone = (sceneLoader != null) && sceneLoader.IsDone;
            var isLoaderProgressDone = (loaderProgress != null) && loaderProgress.IsDone;
            var isUISliderProcessDone = (uiSliderCounterEffect != null) && (uiSliderCounterEffect.CurrentCount >= SLIDER_COUNTER_EFFECT_MAX_COUNT);
            
            return isProjectLoaderDone && isSceneLoaderDone && isLoaderProgressDone && isUISliderProcessDone;
        }

        private int GetProgress()
        {
            // For example, a Progress of 0.374 gives 0 + 0.374 * 100 = 37.4, which rounds to 37.
            // Without a loaderProgress the result is 0.
            return loaderProgress != null ? Mathf.RoundToInt(SLIDER_COUNTER_EFFECT_MIN_COUNT + loaderProgress.Progress * (SLIDER_COUNTER_EFFECT_MAX_COUNT - SLIDER_COUNTER_EFFECT_MIN_COUNT)) : 0;
        }

        /// <summary>
        /// Puts the counter back to 0 and restores its max between the two events, so listeners see
        /// onReset, then a fresh onStart.
        /// </summary>
        private void OnLoaderProgressReseted()
        {
            onReset.Invoke();

            if (uiSliderCounterEffect != null)
            {
                uiSliderCounterEffect.Reset(SLIDER_COUNTER_EFFECT_MIN_COUNT);
                uiSliderCounterEffect.MaxCount = SLIDER_COUNTER_EFFECT_MAX_COUNT;
            }
            
            onStart.Invoke();
        }

        private void OnLoaderProgressUpdated()
        {
            if (uiSliderCounterEffect != null)
            {
                // Only the target is set here. IsDone checks CurrentCount, so setting the target
                // alone does not complete loading.
                uiSliderCounterEffect.TargetCount = GetProgress();
            }
            
            onChange.Invoke();
            // Completion is rechecked after every update because progress may be the last
            // condition to become true.
            OnStateChange();
        }

        private void OnStateChange()
        {
            if (IsDone())
            {
                onComplete.Invoke();
            }
        }
        
        IEnumerator Start()
        {
            // Falls back to a child component when none is assigned in the inspector.
            if (uiSliderCounterEffect == null)
            {
                uiSliderCounterEffect = GetComponentInChildren<UISliderCounterEffect>();
            }

            if (uiSliderCounterEffect == null)
            {
                Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg(nameof(uiSliderCounterEffect)), this);
            }
            
            if (projectLoader != null)
            {
                projectLoader.ProjectLoaded.AddListener(OnStateChange);
            }

            if (sceneLoader != null)
            {
                sceneLoader.SceneLoaded.AddListener(OnStateChange);
            }
            
            if (loaderProgress != null)
            {
                loaderProgress.Reseted += OnLoaderProgressReseted;
                loaderProgress.Updated += OnLoaderProgressUpdated;
            }

            if (uiSliderCounterEffect != null)
            {
                uiSliderCounterEffect.Reset(SLIDER_COUNTER_EFFECT_MIN_COUNT);
                uiSliderCounterEffect.MaxCount = SLIDER_COUNTER_EFFECT_MAX_COUNT;
                // This listener lets completion fire once the counter reaches 100, even after the
                // loaders have already finished.
                uiSliderCounterEffect.OnChange.AddListener(OnStateChange);
            }
            
            onStart.Invoke();

            // Each real-time second, the target is re-pushed whenever the scaled progress no
            // longer matches it, so the counter follows progress even without an Updated event.
            // Real-time waits keep polling while Time.timeScale is 0. The loop has no exit and
            // ends only when Unity stops the coroutine.
            if (uiSliderCounterEffect != null)
            {
                var trackingCoroutinePause = new WaitForSecondsRealtime(1f);
                while (true)
                {
                    yield return trackingCoroutinePause;
                    var progress = GetProgress();
                    if (progress != uiSliderCounterEffect.TargetCount)
                    {
                        OnLoaderProgressUpdated();
                    }
                }
            }
        }

        /// <summary>
        /// Undoes every subscription made in Start, so the services no longer call back into this
        /// component.
        /// </summary>
        private void OnDestroy()
        {
            if (projectLoader != null)
            {
                projectLoader.ProjectLoaded.RemoveListener(OnStateChange);
            }
            if (sceneLoader != null)
            {
                sceneLoader.SceneLoaded.RemoveListener(OnStateChange);
            }
            if (loaderProgress != null)
            {
                loaderProgress.Reseted -= OnLoaderProgressReseted;
                loaderProgress.Updated -= OnLoaderProgressUpdated;
            }

            if (uiSliderCounterEffect != null)
            {
                uiSliderCounterEffect.OnChange.RemoveListener(OnStateChange);
            }
        }
    }
}
