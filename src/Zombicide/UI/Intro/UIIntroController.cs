/*
 * Controls an intro animation on the object's Animator, hides the object when the intro ends, then
 * raises OnIntroFinished.
 */
using Selrolor.Zombicide.Types;
using System;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Intro
{
    [RequireComponent(typeof(Animator))]
    public class UIIntroController : MonoBehaviour
    {
        public event Action OnIntroFinished;

        private Animator _animator;

        private void Awake()
        {
            _animator = GetComponent<Animator>();
        }

        public void PlayNextStep()
        {
            var clipInfo = _animator.GetCurrentAnimatorStateInfo(0);
            // Restarts the current state of layer 0 at 99% of its length, skipping nearly to the
            // end of the current step.
            _animator.Play(clipInfo.fullPathHash, 0, 0.99f);
        }

        public void FinishIntro()
        {
            gameObject.SetActive(false);
            if (OnIntroFinished != null)
            {
                OnIntroFinished();
            }
        }
    }
}
