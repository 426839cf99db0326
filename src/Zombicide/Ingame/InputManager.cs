/*
 * Turns a left-button press and release into a swipe event when the pointer moved far enough.
 * Other code can raise the same static event through Swipe.
 */
using System;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
	public class InputManager : MonoBehaviour
	{
		private const float MIN_SWIPE_DISTANCE = 50f;

		public static event Action<SwipeDirection> OnSwipe;

		private Vector2 _pressPosition;
		private bool _pressed;

		public static void Swipe(SwipeDirection direction)
		{
			if (OnSwipe != null)
			{
				OnSwipe(direction);
			}
		}

		private void Update()
		{
			if (Input.GetMouseButtonDown(0))
			{
				_pressed = true;
				_pressPosition = Input.mousePosition;
			}
			else if (_pressed && Input.GetMouseButtonUp(0))
			{
				_pressed = false;
				Vector2 delta = (Vector2)Input.mousePosition - _pressPosition;
				// Movements shorter than 50 screen pixels count as taps and raise nothing.
				if (delta.magnitude < MIN_SWIPE_DISTANCE)
				{
					return;
				}
				// The larger axis decides, so a drag of (60, -40) is a right swipe.
				if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
				{
					Swipe(delta.x > 0 ? SwipeDirection.Right : SwipeDirection.Left);
				}
				else
				{
					Swipe(delta.y > 0 ? SwipeDirection.Up : SwipeDirection.Down);
				}
			}
		}
	}
}
