/*
 * Pans and zooms an orthographic camera from pointer input, inside bounds that subclasses supply.
 * With two or more touches, each LateUpdate pinch-zooms using the first two; otherwise the primary
 * mouse button drags the view. Both paths end in MoveTo, which clamps x and y and keeps z.
 * _lastPinchDistance is reset on every frame with fewer than two touches, so a new pinch first
 * only records its distance.
 */
using UnityEngine;

namespace Selrolor
{
    [RequireComponent(typeof(Camera))]
    public abstract class TouchCamera : MonoBehaviour
    {
        private Camera _camera;
        private Vector3 _lastDragPosition;
        private bool _dragging;
        private float _lastPinchDistance;

        protected abstract float MinX { get; }
        protected abstract float MaxX { get; }
        protected abstract float MinY { get; }
        protected abstract float MaxY { get; }

        // Orthographic sizes: the smaller, the closer the zoom
        protected abstract float CameraMinSize { get; }

        protected abstract float CameraMaxSize { get; }

        // Smallest change of size a pinch applies
        protected abstract float CameraMinJumpSize { get; }

        protected abstract bool IsPointerOverUIOBject { get; }

        protected virtual void Awake()
        {
            _camera = GetComponent<Camera>();
        }

        protected virtual void LateUpdate()
        {
            if (_camera == null)
            {
                return;
            }

            if (Input.touchCount >= 2)
            {
                _dragging = false;
                Zoom(Input.GetTouch(0), Input.GetTouch(1));
                return;
            }

            _lastPinchDistance = 0f;
            if (Input.GetMouseButtonDown(0))
            {
                // A press that starts over UI does not drag the camera.
                _dragging = !IsPointerOverUIOBject;
                _lastDragPosition = _camera.ScreenToWorldPoint(Input.mousePosition);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                _dragging = false;
            }

            if (!_dragging)
            {
                return;
            }

            Vector3 current = _camera.ScreenToWorldPoint(Input.mousePosition);
            // The anchor is set only on press, and the pointer is measured through the already
            // moved camera, so the pressed world point stays under the pointer: camera at x 0,
            // pressed at world x 2, pointer now at 3, and the camera goes to -1.
            MoveTo(transform.position - (current - _lastDragPosition));
        }

        private void Zoom(Touch first, Touch second)
        {
            float distance = Vector2.Distance(first.position, second.position);
            if (_lastPinchDistance > 0f && !IsPointerOverUIOBject)
            {
                // The pixel change, as a share of screen height, times the visible world height:
                // on a 1000 px screen at size 5, fingers going from 400 to 300 px apart give 1, so
                // the size becomes 6 (zoom out).
                float delta = (_lastPinchDistance - distance) / Mathf.Max(1f, Screen.height) * _camera.orthographicSize * 2f;
                if (Mathf.Abs(delta) < CameraMinJumpSize)
                {
                    // the last distance stays, so a slow pinch adds up
                    return;
                }
                _camera.orthographicSize = Mathf.Clamp(_camera.orthographicSize + delta, CameraMinSize, CameraMaxSize);
                MoveTo(transform.position);
            }
            _lastPinchDistance = distance;
        }

        private void MoveTo(Vector3 position)
        {
            transform.position = new Vector3(
                Mathf.Clamp(position.x, MinX, MaxX),
                Mathf.Clamp(position.y, MinY, MaxY),
                transform.position.z);
        }
    }
}
