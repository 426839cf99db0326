/*
 * Measures play time and reports match start and stop events to Amplitude for one board game. Init
 * must be called to hand over the save and progress managers and to subscribe to the controller's
 * start, loop-end and game-over events. Time is counted from a begin mark minus time spent paused
 * or unfocused, and each loop end and the game over add that slice to the save manager's
 * sessionDuration before starting a new slice, so the stored total carries across saves. At game
 * end the mission status picks a stop reason and progress totals fill the stop event.
 */
using System;
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame.Characters;
using Selrolor.Zombicide.Services.AmplitudeSDK.Events;
using UnityEngine;
using UnityEngine.Purchasing.MiniJSON;

namespace Selrolor.Zombicide.Ingame
{
	public class BoardGameStatisticsManager : MonoBehaviour
	{
		private AutoSaveManager _saveManager;
		private BoardGameProgressManager _progressManager;

		/// <summary>
		/// Pause bookkeeping: _pauseBeginTime holds when the current pause began and _pauseDuration
		/// the whole seconds paused since the last reset.
		/// </summary>
		private bool _isPaused;
		private DateTime _pauseBeginTime;
		private int _pauseDuration;
		
		private DateTime _sessionBeginTime;

		public void Init(AutoSaveManager saveManager, BoardGameProgressManager progressManager)
		{
			_saveManager = saveManager;
			_progressManager = progressManager;
			
			BoardGameController boardController = BoardGameController.Instance;

			boardController.OnGameStart += OnGameSessionStart;
			boardController.OnGameLoopEnd += OnGameTurnEnded;							
			boardController.OnGameOver += OnGameSessionEnd;
		}
		
		private void OnGameSessionStart()
		{
			ResetSessionDuration();

			string sessionId = _saveManager.sessionId;
			string missionId = _saveManager.missionId;
			// A session counts as resumed when the save manager still has saved session data at
			// start.
			bool isResumed = _saveManager.GetSavedSessionData() != null;

			var eventData = new AmplitudeMathcStartEvent
			{
				SessionId = sessionId,
				MissionId = missionId,
				IsResumed = isResumed,
				CharactersLevelsJson = GetCharactersLevelsJson(_progressManager.GetCharacters())
			};
				
			eventData.LogEvent();
		}

		private void OnGameTurnEnded()
		{
			_saveManager.sessionDuration += GetSessionDuration();
			ResetSessionDuration();
		}

		private void OnGameSessionEnd()
		{
			// Duration is banked before the status check, so a status that logs nothing still adds
			// its time.
			_saveManager.sessionDuration += GetSessionDuration();
			ResetSessionDuration();

			string sessionId = _saveManager.sessionId;
			string missionId = _saveManager.missionId;
			int duration = _saveManager.sessionDuration;
			List<IBoardCharacter> characters = _progressManager.GetCharacters();
			int charactersDown = CountCharactersDown(characters);

			AmplitudeMathcStopReason reason;
			switch (_progressManager.MissionStatus)
			{
				case Missions.MissionStatus.Succseed:
					reason = AmplitudeMathcStopReason.ObjectiveCompleted;
					break;

				case Missions.MissionStatus.Failed:
					// With every character dead a failure reports AllSurvivorsDown, otherwise
					// ObjectiveFailed.
					if (charactersDown == characters.Count)
						reason = AmplitudeMathcStopReason.AllSurvivorsDown;
					else
						reason = AmplitudeMathcStopReason.ObjectiveFailed;

					break;

				case Missions.MissionStatus.Flee:
					reason = AmplitudeMathcStopReason.Resign;
					break;
				
				// Any other status logs no stop event.
				default: return;
			}
			
			var missionPassImmediateRewards = _progressManager.Mission.GetMissionPassImmediateRewards();
			int rewardFood = 0;
			// Adds up the Count of every immediate reward, whatever kind it is.
			foreach (var reward in missionPassImmediateRewards)
				rewardFood += reward.Count;

			var eventData = new AmplitudeMathcStopEvent
			{
				SessionId = sessionId,
				MissionId = missionId,
				SessionEndReason = reason,
				SessionDuration = duration,
				CharactersLevelsJson = GetCharactersLevelsJson(_progressManager.GetCharacters()),
				FoodCollected = _progressManager.FoodCollectedIngame + _progressManager.ZombieDropIngame,
				FoodReward = rewardFood,
				WeaponsFoundCount = _progressManager.WeaponsFoundInSearch.Count,
				CharacterDownCount = charactersDown,
				TurnCount = _progressManager.TurnCount
			};

			eventData.LogEvent();
		}

		/// <summary>
		/// Losing focus is treated as a pause and regaining it as a resume.
		/// </summary>
		private void OnApplicationFocus(bool focusStatus)
		{
			OnApplicationPause(!focusStatus);
		}

		private void OnApplicationPause(bool pauseStatus)
		{
			// Repeated calls with the same state, such as focus and pause both firing, are ignored
			// so a pause is not begun or counted twice.
			if (pauseStatus == _isPaused)
				return;
			
			DateTime now = DateTime.UtcNow;
			_isPaused = pauseStatus;
			if (_isPaused)
			{
				_pauseBeginTime = now;
			}
			else
			{
				_pauseDuration += (int) Math.Round((now - _pauseBeginTime).TotalSeconds);
				_pauseBeginTime = default(DateTime);	
			}
		}

		/// <summary>
		/// Wall time since the begin mark minus paused seconds, never below 0; while paused the end
		/// is the pause start, so the open pause is not counted. Example: begin at 0 s, pause from
		/// 60 to 90 s, asked at 120 s gives 120 − 30 = 90.
		/// </summary>
		private int GetSessionDuration()
		{
			DateTime sessionEndTime = _isPaused ? _pauseBeginTime : DateTime.UtcNow;

			int duration = Mathf.Max((int) Math.Round((sessionEndTime - _sessionBeginTime).TotalSeconds) - _pauseDuration, 0);
			return duration;
		}

		/// <summary>
		/// If called while paused, the new slice starts at the pause start, so the pause time added
		/// on resume is subtracted from a span that includes it.
		/// </summary>
		private void ResetSessionDuration()
		{
			DateTime sessionBeginTime = _isPaused ? _pauseBeginTime : DateTime.UtcNow;
			_sessionBeginTime = sessionBeginTime;
			_pauseDuration = 0;
		}

		/// <summary>
		/// Maps each character's name to its level number as text; a repeated name keeps the last
		/// level.
		/// </summary>
		private string GetCharactersLevelsJson(List<IBoardCharacter> characters)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			
			foreach (IBoardCharacter chara in characters)
				dictionary[chara.StaticInfo.Name] = chara.Level.Number.ToString();
			
			return dictionary.toJson();
		}
		
		private int CountCharactersDown(List<IBoardCharacter> characters)
		{
			int charactersDown = 0;
			foreach (IBoardCharacter chara in characters)
				if (chara.Health.IsDead)
					charactersDown++;
			
			return charactersDown;
		}
	}
}
