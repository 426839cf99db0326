/*
 * Shows a banner with the localized name of a phase for a fixed time, then hides it; IsWorking
 * stays true while the banner is up.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
	public class PhaseIndicator : MonoBehaviour, IBoardWorker
	{
		private const string PLAYER_TURN_TEXT_ID = "lo_ig_phase_player_turn";
		private const string ZOMBIES_TURN_TEXT_ID = "lo_ig_phase_zombies_turn";
		private const string ZOMBIES_SPAWN_TEXT_ID = "lo_ig_phase_zombies_spawn";

		[SerializeField] private GameObject _banner;
		[SerializeField] private Text _phaseText;
		[SerializeField] private float _showDuration = 1.5f;

		private Tween _hideTween;

		public bool IsWorking { get; private set; }

		public string CurrentPhaseTextId { get; private set; }

		public void ShowPlayerTurn()
		{
			Show(PLAYER_TURN_TEXT_ID);
		}

		public void ShowZombiesTurn()
		{
			Show(ZOMBIES_TURN_TEXT_ID);
		}

		public void ShowZombiesSpawn()
		{
			Show(ZOMBIES_SPAWN_TEXT_ID);
		}

		private void Show(string textId)
		{
			CurrentPhaseTextId = textId;
			IsWorking = true;
			if (_banner != null) _banner.SetActive(true);
			if (_phaseText != null) _phaseText.text = Localization.LocalizationManager.Localize(textId);
			// Killing the earlier timer lets a new phase restart the countdown, so an older delay
			// cannot hide the newer banner early.
			if (_hideTween != null) _hideTween.Kill(false);
			_hideTween = DOVirtual.DelayedCall(_showDuration, Hide);
		}

		private void Hide()
		{
			// Cleared first so a later Show finds no finished tween to kill.
			_hideTween = null;
			if (_banner != null) _banner.SetActive(false);
			IsWorking = false;
		}
	}
}
