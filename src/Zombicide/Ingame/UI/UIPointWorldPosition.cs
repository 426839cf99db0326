/*
 * Each frame checks whether Target lies inside the main camera's view. When it does not, this
 * object is pinned to the nearest point on the screen edge. The in and out events fire only when
 * that state changes.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.Ingame.UI
{
	public class UIPointWorldPosition : MonoBehaviour
	{
		public UnityEvent OnTargetInArea = new UnityEvent();
		public UnityEvent OnTargetOutArea = new UnityEvent();

		/// <summary>
		/// Null until the first check, so the first frame with a camera always raises one of the
		/// events.
		/// </summary>
		private bool? _inArea;

		public RectTransform CanvasRect { get; set; }

		public RectTransform PointingArea { get; set; }

		public Vector2 Target { get; set; }

		private void LateUpdate()
		{
			Camera boardCamera = Camera.main;
			if (boardCamera == null)
			{
				return;
			}
			Vector3 viewport = boardCamera.WorldToViewportPoint(Target);
			bool inArea = viewport.x >= 0f && viewport.x <= 1f && viewport.y >= 0f && viewport.y <= 1f;
			if (!inArea)
			{
				// E.g. viewport (1.3, 0.5) clamps to (1, 0.5), the middle of the right screen
				// edge.
				Vector2 clamped = new Vector2(Mathf.Clamp01(viewport.x), Mathf.Clamp01(viewport.y));
				transform.position = new Vector3(clamped.x * Screen.width, clamped.y * Screen.height, transform.position.z);
			}
			if (_inArea == inArea)
			{
				return;
			}
			_inArea = inArea;
			if (inArea) OnTargetInArea.Invoke();
			else OnTargetOutArea.Invoke();
		}
	}
}
