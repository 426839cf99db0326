/*
 * Tweens this camera's position and orthographic size with DOTween, and publishes one static
 * instance that other code calls to pan to a point, to the midpoint between two zones, or to frame
 * a set of positions. Each new move or zoom kills the tween it replaces, so the latest request
 * always takes over. IsMoving reports whether a move tween is still running, and a caller's
 * callback runs only when its own move tween completes.
 */
using System;
using DG.Tweening;
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
	[RequireComponent(typeof(Camera))]
	public class CameraMover : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake and cleared in OnDestroy only while it still points to this object, so the
		/// last camera to wake is the one used.
		/// </summary>
		public static CameraMover Instance { get; private set; }

		[SerializeField] private float _moveDuration = 0.5f;
		[SerializeField] private float _defaultSize = 12f;
		[SerializeField] private float _minSize = 8f;
		[SerializeField] private float _maxSize = 30f;
		[SerializeField] private float _showMargin = 4f;

		private Camera _camera;
		private Tween _moveTween;
		private Tween _zoomTween;

		public bool IsMoving { get { return _moveTween != null; } }

		public Vector3 Target { get; private set; }

		private void Awake()
		{
			Instance = this;
			_camera = GetComponent<Camera>();
		}

		private void OnDestroy()
		{
			if (Instance == this)
			{
				Instance = null;
			}
		}

		public void MoveToTarget(Vector3 target, Action callback = null)
		{
			// Keeps the camera's own z, so a board position never moves the camera along its
			// viewing axis.
			Target = new Vector3(target.x, target.y, transform.position.z);
			if (_moveTween != null)
			{
				// Killing without completing skips the old OnComplete, so an earlier caller's
				// callback never runs once a newer move replaces it.
				_moveTween.Kill(false);
			}
			_moveTween = transform.DOMove(Target, _moveDuration).OnComplete(() =>
			{
				// Cleared before the callback, so IsMoving is already false when the callback
				// runs.
				_moveTween = null;
				if (callback != null) callback();
			});
		}

		public void MoveBehavior(BoardZone from, BoardZone to)
		{
			if (from == null || to == null)
			{
				return;
			}
			// Frames the midpoint; zones at (0,0) and (4,2) give a target of (2,1).
			MoveToTarget((from.GetPosition() + to.GetPosition()) * 0.5f);
		}

		public void ShowAllPositions(Vector2[] positions, bool adjustZoom = true, Action callback = null)
		{
			if (positions == null || positions.Length == 0)
			{
				if (callback != null) callback();
				return;
			}
			Vector2 min = positions[0], max = positions[0];
			foreach (var position in positions)
			{
				min = new Vector2(Mathf.Min(min.x, position.x), Mathf.Min(min.y, position.y));
				max = new Vector2(Mathf.Max(max.x, position.x), Mathf.Max(max.y, position.y));
			}
			if (adjustZoom)
			{
				// Falls back to an aspect of 1 so the width term below never divides by zero.
				float aspect = _camera != null && _camera.aspect > 0f ? _camera.aspect : 1f;
				// Takes the larger of half the height and half the width divided by aspect, then
				// adds the margin. Bounds 20 wide and 6 high at aspect 2 give max(3, 5) + 4 = 9,
				// which lies inside the 8 to 30 clamp.
				float size = Mathf.Max((max.y - min.y) * 0.5f, (max.x - min.x) * 0.5f / aspect) + _showMargin;
				Zoom(Mathf.Clamp(size, _minSize, _maxSize));
			}
			MoveToTarget((min + max) * 0.5f, callback);
		}

		public void ZoomToDefault()
		{
			Zoom(_defaultSize);
		}

		public void ShakeCamera()
		{
			transform.DOShakePosition(0.3f, new Vector3(0.3f, 0.3f, 0f));
		}

		private void Zoom(float size)
		{
			if (_camera == null)
			{
				return;
			}
			if (_zoomTween != null)
			{
				_zoomTween.Kill(false);
			}
			_zoomTween = DOTween.To(() => _camera.orthographicSize, value => _camera.orthographicSize = value, size, _moveDuration)
				.OnComplete(() => _zoomTween = null);
		}
	}
}
