/*
 * Keeps a noise source in the zone under this token while isActive is set, adding noise
 * immediately and again at every player turn end. ShowAndChangeStatus pans the camera to the
 * token, flips isActive, reapplies it and calls back one second later.
 */
using System;
using System.Collections;
using DG.Tweening;
using Selrolor.Zombicide.Ingame.BoardTokens;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Map
{
	public class BoardNoiseToken : BoardToken, IChangeStatus
	{
		[SerializeField] private GameObject _tokenRender;

		public bool isActive;
		
		public void Init()
		{
			SetActive();
		}
		
		private void SetActive()
		{
			_tokenRender.SetActive(isActive);

			if (isActive)
			{
				MakeNoise();
				// Deactivating removes this handler and the zone's noise, which stops the per-turn
				// repeats.
				BoardGameController.Instance.OnPlayerTurnEnd += MakeNoise;
			}
			else
			{
				StopNoise();
				BoardGameController.Instance.OnPlayerTurnEnd -= MakeNoise;
			}
		}
		
		private void MakeNoise()
		{
			BoardGameController.Instance.BoardNoiseManager.AddNoise(GetZone());
		}
		
		private void StopNoise()
		{
			BoardGameController.Instance.BoardNoiseManager.RemoveNoise(GetZone());
		}

		private Action _callback;
		
		public void ShowAndChangeStatus(Action callbackAfterChange)
		{
			_callback = callbackAfterChange;
			CameraMover.Instance.MoveToTarget(transform.position, TokenShown);
		}

		private void TokenShown()
		{
			isActive = !isActive;
			SetActive();
			
			StartCoroutine(DelayCallback());
		}

		private IEnumerator DelayCallback()
		{
			yield return new WaitForSeconds(1);
			// Invoked without a null check, so ShowAndChangeStatus needs a non-null action.
			_callback();
		}
	}
}
