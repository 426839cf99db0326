/*
 * Controls one bullet indicator of the mission pass. Show enables the Animator and fires the show
 * trigger, Reset disables the Animator and raises onReset, and SetActive toggles the active image.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI.Missions
{
    [RequireComponent(typeof(Animator))]
    public class UIMissionPassBullet : MonoBehaviour
    {
        [SerializeField]
        private GameObject _activeImage;
        /// <summary>
        /// Names of Animator triggers, set in the inspector.
        /// </summary>
        [SerializeField]
        private string _animatorTriggerShow;
        [SerializeField]
        private string _animatorTriggerHide;

        [SerializeField] private UnityEvent onReset;

        /// <summary>
        /// Cached in Awake. Every public method returns early while it is missing, so these calls
        /// do nothing before Awake.
        /// </summary>
        private Animator _animator;

        private void Awake()
        {
            _animator = GetComponent<Animator>();
        }

        public void Show()
        {
            if(_animator == null)
            {
                return;
            }

            _animator.enabled = true;
            _animator.SetTrigger(_animatorTriggerShow);
        }

        public void Reset()
        {
            if (_animator == null)
            {
                return;
            }

            // Disabling the Animator freezes the bullet. Show enables it again before setting the
            // trigger.
            _animator.enabled = false;
            onReset.Invoke();
        }

        public void SetActive(bool active)
        {
            if(_animator == null)
            {
                return;
            }

            if(_activeImage != null)
            {
                _activeImage.SetActive(active);
            }
        }
    }
}
