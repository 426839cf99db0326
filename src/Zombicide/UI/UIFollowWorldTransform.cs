using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// Keeps the element over a world object: each frame its local position in the canvas is the point of the
    /// canvas under the target, as the main camera sees it
    /// </summary>
    public abstract class UIFollowWorldTransform : MonoBehaviour
    {
        /// <summary>
        /// The world object to follow
        /// </summary>
        protected abstract Transform Target { get; }

        /// <summary>
        /// The canvas the element is placed in
        /// </summary>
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
            var canvasPosition = new Vector2(
                (viewportPosition.x * canvasSize.x) - (canvasSize.x * 0.5f),
                (viewportPosition.y * canvasSize.y) - (canvasSize.y * 0.5f));

            this.transform.position = canvasRect.TransformPoint(canvasPosition);
        }
    }
}
