/*
 * A spawn-point token whose render object mirrors isActive. Init applies the inspector value.
 * ChangeState, also reached through ShowAndChangeStatus, stores a callback and moves the camera to
 * the token. Once the camera arrives, it flips the state and calls the callback one second later.
 */
using System.Collections;
using Selrolor.Zombicide.Ingame.BoardTokens;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Map
{
    public class BoardZombieSpawnerToken : BoardToken, IChangeStatus
    {
        public bool isActive;

        [SerializeField]
        private GameObject spawnRender;

        private System.Action _callback;

        public void Init()
        {
            SetActive(isActive);
        }

        public void SetActive(bool active)
        {
            isActive = active;
            spawnRender.SetActive(active);
        }

        public void ShowAndChangeStatus(System.Action callbackAfterChange)
        {
            ChangeState(callbackAfterChange);
        }

        public void ChangeState(System.Action callbackAfterChange)
        {
            // Only one callback is held, so a second call before the first finishes replaces it.
            _callback = callbackAfterChange;
            CameraMover.Instance.MoveToTarget(transform.position, SpawnerShowed);
        }

        private void SpawnerShowed()
        {
            // The toggle happens only after the camera reports arrival, so the change is shown on
            // screen.
            isActive = !isActive;
            spawnRender.SetActive(isActive);
            StartCoroutine(DelayCallback());
        }

        private IEnumerator DelayCallback()
        {
            yield return new WaitForSeconds(1f);
            _callback();
        }

        public bool IsActive()
        {
            return isActive;
        }
    }
}
