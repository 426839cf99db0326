/*
 * Keeps a UI element over a world object in LateUpdate, after objects have moved that frame. The
 * target's viewport position from the main camera is scaled to the canvas size, shifted by half of
 * it, and converted to world space through the canvas.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public abstract class UIFollowWorldTransform : MonoBehaviour
    {
        protected abstract Transform Target { get; }

        protected abstract RectTransform CanvasRectTransform { get; }

        protected virtual void LateUpdate()
        {
            this.Follow();
        }

        protected void Follow()
        {
            Transform target = this.Target;
            RectTransform canvasRect = this.CanvasRectTransform;
            Camera worldCamera = Camera.main;
            if (target == null || canvasRect == null || worldCamera == null)
            {
                return;
            }

            Vector3 viewportPosition = worldCamera.WorldToViewportPoint(target.position);
            Vector2 canvasSize = canvasRect.sizeDelta;
            // For example, viewport (0.5, 0.5) on a 1920x1080 canvas gives (0, 0), and viewport
            // (1, 1) gives (960, 540).
            var canvasPosition = new Vector2(
                (viewportPosition.x * canvasSize.x) - (canvasSize.x * 0.5f),
                (viewportPosition.y * canvasSize.y) - (canvasSize.y * 0.5f));

            this.transform.position = canvasRect.TransformPoint(canvasPosition);
        }
    }
}
