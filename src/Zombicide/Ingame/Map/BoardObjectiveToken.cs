/*
 * Manages an objective marker that starts hidden, appears in its zone when activated and is
 * collected once. Activate shows it and registers it with the zone under it, unless it is already
 * collected. Deactivate and SetCollected hide it, mark it collected and remove it from its zone.
 * CollectObjective removes it, plays a sound and hides it, then marks it collected and raises
 * OnObjectiveCollected 1.5 seconds later. ShowAndChangeStatus pans the camera and then toggles it
 * between activated and deactivated.
 */
using System;
using System.Collections;
using DarkTonic.MasterAudio;
using DG.Tweening;
using Selrolor.Zombicide.Ingame.BoardTokens;
using Selrolor.Zombicide.Ingame.Missions.Goals;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Map
{
	public class BoardObjectiveToken : BoardToken, IGoalColorize, IGoalActivate, IChangeStatus
	{
	    private const string SOUND_COLLECT_ID = "objective_collect";

        [SerializeField] private ColorChanger _colorChanger;
		[SerializeField] private Color[] _colors;

		private BoardZone _myZone;
		private bool _collected;
		private Action _callbackAfterActivation;
		
		public int ExperienceToAdd { get; set; }

		public event Action<BoardObjectiveToken> OnObjectiveCollected;
		public event Action<BoardObjectiveToken> OnObjectiveEffectDone;

		public void Init()
		{
			gameObject.SetActive(false);
		}

		public void Activate()
		{
			if (_collected)
			{
				return;
			}
			
			gameObject.SetActive(true);

			_myZone = GetZone();
			if (null == _myZone)
			{
				return;
			}
			
			_myZone.AddObjective(this);
		}
	    
		public void Deactivate()
		{
			gameObject.SetActive(false);
			
			_collected = true;

			_myZone = GetZone();
			if (null == _myZone)
			{
				return;
			}
			
			_myZone.RemoveObjective();
	    }

		public void CollectObjective()
		{
			if (_myZone != null)
			{
				_myZone.RemoveObjective();
			}

		    MasterAudio.PlaySoundAndForget(SOUND_COLLECT_ID);

            gameObject.SetActive(false);
			// The coroutine runs on the controller because this GameObject was just deactivated,
			// and Unity cannot start coroutines on inactive objects.
			BoardGameController.Instance.StartCoroutine(DelayCollecting());
		}

		public void SetCollected()
		{
			if (_myZone != null)
			{
				_myZone.RemoveObjective();
			}

			_collected = true;
			gameObject.SetActive(false);
		}
	    
		public bool IsCollected()
		{
			return _collected;
		}

		public void Colorize(GoalColor color)
		{
			int colorIndex = (int)color;

			// Colors past the end of _colors are ignored; for example, index 3 with three colors
			// changes nothing.
			if (_colors.Length > colorIndex)
			{
				_colorChanger.ChangeColor(_colors[colorIndex]);	
			}
		}

		public void EffectsDone()
		{
			OnObjectiveEffectDone?.Invoke(this);
		}
	    
		private IEnumerator DelayCollecting()
		{
			yield return new WaitForSeconds(1.5f);
			_collected = true;
			OnObjectiveCollected?.Invoke(this);
		}

		public void ShowAndChangeStatus(Action callbackAfterChange)
		{
			CameraMover.Instance.MoveToTarget(transform.position, ChangeStatus);
			_callbackAfterActivation = callbackAfterChange;
		}

		public void ChangeStatus()
		{
			if (gameObject.activeSelf)
			{
				Deactivate();
			}
			else
			{
				Activate();
			}

			// The callback fires one second after the toggle and is cleared, so it runs at most
			// once per request.
			DOVirtual.DelayedCall(1, () =>
			{
				if (_callbackAfterActivation != null)
				{
					_callbackAfterActivation.Invoke();
					_callbackAfterActivation = null;
				}
			});
		}
	}
}
