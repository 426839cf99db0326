/*
 * Starts and stops an arrow animation by setting the "Start" and "Stop" triggers on the required
 * Animator, which is cached in Awake, so neither call works before Awake has run.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    [RequireComponent(typeof(Animator))]
    public class DiceArrowAnimation : MonoBehaviour
    {
        private const string START_TRIGGER = "Start";
        private const string STOP_TRIGGER = "Stop";

        private Animator animator;

        private void Awake()
        {
            animator = GetComponent<Animator>();
        }

        public void PlayAnimation()
        {
            animator.SetTrigger(START_TRIGGER);
        }

        public void StopAnimation()
        {
            animator.SetTrigger(STOP_TRIGGER);            
        }

    }
}
