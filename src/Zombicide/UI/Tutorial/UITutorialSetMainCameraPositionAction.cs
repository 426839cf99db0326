/*
 * Moves the main camera to a set position on execution, or logs a warning if none exists.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI.Tutorial
{
    public sealed class UITutorialSetMainCameraPositionAction : UIAction
    {
        public Vector3 position;

        protected sealed override void Execution()
        {
            if (Camera.main == null)
            {
                Debug.LogWarning($"[Tutorial] Main camera is not defined", this);
                return;
            }

            // Local, so relative to any parent transform.
            Camera.main.transform.localPosition = position;
        }
    }
}
