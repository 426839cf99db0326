/*
 * Survivor token that starts hidden and registers with the zone under it on Activate. On Rescue it
 * leaves that zone, plays a sound, hides, and raises OnSurvivorRescued 1.5 seconds later.
 */
using System;
using System.Collections;
using DarkTonic.MasterAudio;
using Selrolor.Zombicide.Ingame.BoardTokens;
using Selrolor.Zombicide.Ingame.Missions.Goals;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Map
{
	public class BoardSurvivorToken : BoardToken, IGoalActivate
	{
	    /// <summary>
	    /// Uses the same sound id as objective collection.
	    /// </summary>
	    private const string SOUND_RESCUE_ID = "objective_collect";

        private BoardZone _myZone;

		public int ExperienceToAdd { get; set; }

		public event Action<BoardSurvivorToken> OnSurvivorRescued;
		public event Action<BoardSurvivorToken> OnSurvivorEffectDone;
		
		public void Activate()
		{
			gameObject.SetActive(true);
			
			_myZone = GetZone();
			if (null == _myZone)
			{
				return;
			}
			
			_myZone.AddSurvivor(this);
		}

		public void Init()
		{
			gameObject.SetActive(false);
		}

		public void Rescue()
		{
			if (_myZone != null)
			{
				_myZone.RemoveSurvivor();
			}

		    MasterAudio.PlaySoundAndForget(SOUND_RESCUE_ID);

            gameObject.SetActive(false);
			// Runs on the controller since this GameObject was just deactivated and could not host
			// the coroutine.
			BoardGameController.Instance.StartCoroutine(DelayCollecting());
		}

		public void EffectsDone()
		{
			OnSurvivorEffectDone?.Invoke(this);
		}
	    
		private IEnumerator DelayCollecting()
		{
			yield return new WaitForSeconds(1.5f);
			OnSurvivorRescued?.Invoke(this);
		}
	}
}
