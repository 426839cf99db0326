/*
 * Helpers that move points between RectTransforms and canvases. TransformPoint goes from a local
 * point to world space, then to screen space, then onto the target rect's plane, using
 * GetCanvasCamera to pick each canvas's camera. TransformWorldPointToCanvas expresses a world
 * point in the local space of the nearest parent canvas.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public static class RectTransformHelpers
    {
        // The world point, on the plane of "to", seen on screen where the local point of "from" is (they may lie in different canvases)
        public static Vector3 TransformPoint(this Vector3 point, RectTransform from, RectTransform to)
        {
            // A null source returns the point unchanged, still in local coordinates. A null target
            // (below) returns it in world space without any screen projection.
            if (from == null)
            {
                return point;
            }

            Vector3 worldPoint = from.TransformPoint(point);
            if (to == null)
            {
                return worldPoint;
            }

            Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(RectTransformHelpers.GetCanvasCamera(from), worldPoint);
            Vector2 localPoint;
            // If the screen point cannot be placed on the target rect's plane, the call falls back
            // to the source's world point.
            return RectTransformUtility.ScreenPointToLocalPointInRectangle(to, screenPoint, RectTransformHelpers.GetCanvasCamera(to), out localPoint)
                ? to.TransformPoint(localPoint)
                : worldPoint;
        }

        public static Vector3 TransformWorldPointToCanvas(Vector3 worldPoint, RectTransform rectTransform)
        {
            // A null rect, or one with no parent canvas, leaves the world point as it is.
            var canvas = rectTransform != null ? rectTransform.GetComponentInParent<Canvas>() : null;
            return canvas != null ? canvas.transform.InverseTransformPoint(worldPoint) : worldPoint;
        }

        private static Camera GetCanvasCamera(RectTransform rectTransform)
        {
            var canvas = rectTransform.GetComponentInParent<Canvas>();
            // RectTransformUtility expects a null camera for overlay canvases. Other render modes
            // use the canvas's camera, or Camera.main when none is assigned.
            return canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : (canvas.worldCamera != null ? canvas.worldCamera : Camera.main);
        }
    }
}
