/*
 * Runs an action after a delay in real time, using a coroutine started on a MonoBehaviour host. If
 * no host was given, or the host was destroyed, the dispatcher looks up a Controller in the scene
 * when an action is dispatched, and it throws when none is found.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Belvinia
{
    public class UnityDelayDispatcher : IDelayDispatcher
    {
        #region fields

        private MonoBehaviour host;

        #endregion

        #region constructors

        public UnityDelayDispatcher(MonoBehaviour host)
        {
            this.host = host;
        }

        #endregion

        #region IDelayDispatcher implementation

        public void DispatchLater(float delaySeconds, Action action)
        {
            if (this.host == null)
            {
                // Unity's null check is also true for a destroyed host, so a host lost on a scene
                // change is replaced here.
                this.host = UnityEngine.Object.FindObjectOfType<Controller>();
            }
            if (this.host == null)
            {
                throw new InvalidSDKUsageException("No live Controller to run delayed calls: add a Belvinia Controller to the scene.");
            }
            this.host.StartCoroutine(this._waitAndCall(delaySeconds, action));
        }

        #endregion

        private IEnumerator _waitAndCall(float delaySeconds, Action action)
        {
            // WaitForSecondsRealtime ignores Time.timeScale, so the action still fires while the
            // game is paused.
            yield return new WaitForSecondsRealtime(delaySeconds);
            action();
        }
    }
}
