/*
 * Tutorial event that fires on each left or right swipe reported by the input manager; it
 * subscribes in Start, unsubscribes in OnDestroy, and ignores other swipe directions.
 */
using UnityEngine;
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.Ingame.Tutorial
{
	public class TutorialCombatActionSlideDetectedEvent : BasicEvent
	{
		public TutorialCombatActionSlideDetectedEvent() {}

		private void Start()
		{
			InputManager.OnSwipe += CheckSwipe;
		}

		private void OnDestroy()
		{
			InputManager.OnSwipe -= CheckSwipe;
		}

		private void CheckSwipe(SwipeDirection direction)
		{
			if (SwipeDirection.Right != direction && SwipeDirection.Left != direction)
			{
				return;
			}
			base.Execute();
		}
	}
}
