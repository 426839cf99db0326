/*
 * Lets the player drag the camera across the board. The camera's position stays inside the box
 * that covers every zone. Init must run before any drag is handled, and drags pause while
 * CameraMover is tweening.
 */
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
	[RequireComponent(typeof(Camera))]
	public class TouchCameraBoardGame : MonoBehaviour
	{
		private Camera _camera;
		private Vector3 _lastDragPosition;
		private bool _dragging;

		public Bounds BoardBounds { get; private set; }

		public bool IsInitialized { get; private set; }

		public void Init()
		{
			_camera = GetComponent<Camera>();
			var zones = FindObjectsOfType<BoardZone>();
			// The first zone overwrites these values, so they matter only when no zones exist,
			// which gives a zero-size box at the camera.
			Vector3 min = transform.position, max = transform.position;
			for (int i = 0; i < zones.Length; i++)
			{
				var zoneCollider = zones[i].GetComponent<Collider2D>();
				// A zone without a 2D collider adds only its center point.
				Bounds zoneBounds = zoneCollider != null ? zoneCollider.bounds : new Bounds(zones[i].GetPosition(), Vector3.zero);
				Vector3 zoneMin = zoneBounds.min, zoneMax = zoneBounds.max;
				min = i == 0 ? zoneMin : new Vector3(Mathf.Min(min.x, zoneMin.x), Mathf.Min(min.y, zoneMin.y), min.z);
				max = i == 0 ? zoneMax : new Vector3(Mathf.Max(max.x, zoneMax.x), Mathf.Max(max.y, zoneMax.y), max.z);
			}
			// The camera's center, not its view edge, is clamped to this box, so the view can
			// reach past the board by half its size.
			var bounds = new Bounds((min + max) * 0.5f, max - min);
			BoardBounds = bounds;
			IsInitialized = true;
		}

		private void LateUpdate()
		{
			if (!IsInitialized || _camera == null)
			{
				return;
			}
			if (Input.GetMouseButtonDown(0))
			{
				_dragging = true;
				_lastDragPosition = _camera.ScreenToWorldPoint(Input.mousePosition);
			}
			else if (Input.GetMouseButtonUp(0))
			{
				_dragging = false;
			}
			if (!_dragging || (CameraMover.Instance != null && CameraMover.Instance.IsMoving))
			{
				return;
			}
			Vector3 current = _camera.ScreenToWorldPoint(Input.mousePosition);
			// Shifts the camera against the pointer's world movement, so the board appears to
			// follow the drag.
			Vector3 position = transform.position - (current - _lastDragPosition);
			transform.position = new Vector3(
				Mathf.Clamp(position.x, BoardBounds.min.x, BoardBounds.max.x),
				Mathf.Clamp(position.y, BoardBounds.min.y, BoardBounds.max.y),
				transform.position.z);
		}
	}
}
