/*
 * Shows the current goal count as text and animates changes through an Animator. Refresh stores
 * the new value. When the object is active and the value changed, it fires the update trigger and
 * leaves the text to UpdateCounterNumber, and listeners are told through AnimationDone. Otherwise
 * the text is set at once and OnCounterUpdated is raised immediately.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    [RequireComponent(typeof(Animator))]
    public class GoalCounter : MonoBehaviour
    {
        [SerializeField]
        private Text _counterNumber;

        public event Action OnCounterUpdated;

        private const string ANIMATOR_TRIGGER_UPDATE = "UpdateCounter";
        private const string ANIMATOR_TRIGGER_SHOW = "ShowCounter";
        private const string ANIMATOR_TRIGGER_HIDE = "HideCounter";

        private string _updatedCount;
        private Animator _animator;

        private string _lastCount;
        
        /// <summary>
        /// Looks up the Animator once and caches it.
        /// </summary>
        private Animator Animator
        {
            get
            {
                if (null == _animator)
                {
                    _animator = GetComponent<Animator>();
                }
                return _animator;
            }
        }

        /// <summary>
        /// An unchanged value on an active object also takes the immediate path, so listeners still
        /// hear back. _lastCount is updated in both branches.
        /// </summary>
        public void Refresh(string count)
        {
            _updatedCount = count;
            if (gameObject.activeInHierarchy && _lastCount != count)
            {
                if (Animator != null)
                {
                    Animator.SetTrigger(ANIMATOR_TRIGGER_UPDATE);
                }
            }
            else
            {
                UpdateCounterNumber();
                if (OnCounterUpdated != null)
                {
                    OnCounterUpdated();
                }
            }

            _lastCount = count;
        }

        public void Show()
        {
            if (Animator != null)
            {
                Animator.SetTrigger(ANIMATOR_TRIGGER_SHOW);
            }
        }

        public void Hide()
        {
            if (Animator != null)
            {
                Animator.SetTrigger(ANIMATOR_TRIGGER_HIDE);
            }
        }

        /// <summary>
        /// Applies the pending value once and then clears it. A null or empty pending value leaves
        /// the current text as it is.
        /// </summary>
        public void UpdateCounterNumber()
        {
            if (!string.IsNullOrEmpty(_updatedCount))
            {
                _counterNumber.text = _updatedCount;
                _updatedCount = null;
            }
        }

        public void AnimationDone()
        {
            if (OnCounterUpdated != null)
            {
                OnCounterUpdated();
            }
        }
    } 
}
