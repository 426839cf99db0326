/*
 * Tutorial event that fires after the camera has begun and then finished a move; the Start
 * coroutine polls each frame, first for movement to begin, then for it to end.
 */
using System.Collections;
using UnityEngine;
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.Ingame.Tutorial
{
	public class TutorialCamerMovementEndedEvent : BasicEvent
	{
		public TutorialCamerMovementEndedEvent() {}

		private IEnumerator Start()
		{
			CameraMover cameraMover = CameraMover.Instance;
			if (null == cameraMover)
			{
				yield break;
			}

			while (!cameraMover.IsMoving)
			{
				yield return null;
			}

			while (cameraMover.IsMoving)
			{
				yield return null;
			}

			base.Execute();
		}
	} 

}
