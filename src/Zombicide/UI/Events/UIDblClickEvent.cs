/*
 * Runs the inherited Execute only when a pointer click lands within 0.33 seconds of the previous
 * one, timed on the real-time clock.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.UI.Events
{
	public class UIDblClickEvent : BasicEvent, IPointerClickHandler
    {
		private const float DBLCLICK_AVALABILITY_DURATION = 0.33f;

		[System.NonSerialized]
		private float dblClickAvalablilityTime = 0f;

		public void OnPointerClick(PointerEventData eventData)
		{
			float time = Time.realtimeSinceStartup;
			bool isAvailable = time <= dblClickAvalablilityTime;
			// The window restarts on every click, so a third quick click also executes.
			dblClickAvalablilityTime = time + DBLCLICK_AVALABILITY_DURATION;
			if (isAvailable)
			{
				Execute();
			}
		}

		private void OnDisable()
		{
			dblClickAvalablilityTime = 0f;
		}
	}
}
