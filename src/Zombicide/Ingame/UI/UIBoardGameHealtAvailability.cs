/*
 * Shows or hides UI depending on whether the board game's settings enable health points, firing
 * one of two inspector-assigned events and exposing the result as IsAvailable.
 */
using UnityEngine;
using UnityEngine.Events;

using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
	public class UIBoardGameHealtAvailability : MonoBehaviour, IUIAvailability
	{
		public bool IsAvailable { get; private set;}

		[SerializeField] UnityEvent onAvalialbe;
		[SerializeField] UnityEvent onUnavailable;

		private void Start()
		{
			var boardGameController = BoardGameController.Instance;
			if (null == boardGameController)
			{
				return;
			}
			// Refresh runs on each game start; if no controller exists at Start, nothing
			// subscribes and Refresh must be called directly.
			boardGameController.OnGameStart += Refresh;
		}

		public void Refresh()
		{
			var boardGameController = BoardGameController.Instance;
			if (null == boardGameController)
			{
				return;
			}
			IsAvailable = boardGameController.Settings.HealthPointsEnabled;
			if (IsAvailable)
			{
				onAvalialbe.Invoke();
			}
			else
			{
				onUnavailable.Invoke();
			}
		}
	}
}
