/*
 * Tracks the board's shared experience total and maps it to one of four danger levels, using
 * thresholds from the board settings. A character's experience gain raises the total, and the
 * level is rechecked a second later. On a rise it waits until the controller and objective bar are
 * idle, shows the level-up interstitial, switches the playlist music and raises OnNewDangerLevel.
 * IsWorking stays true from a gain until the recheck finds no change or the interstitial reports
 * shown. On construction the saved total is restored and its level is applied without the
 * interstitial.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using Selrolor.Zombicide.Ingame.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
    public class BoardGameDangerLevel : IBoardWorker
    {
        private const string MUSIC_ID_LEVEL_BLUE = "blue";
        private const string MUSIC_ID_LEVEL_YELLOW = "yellow";
        private const string MUSIC_ID_LEVEL_ORANGE = "orange";
        private const string MUSIC_ID_LEVEL_RED = "red";

        private readonly BoardGameController boardController;
        private readonly IBoardGameSettings boardSettings;
        private readonly AutoSaveManager saveManager;
        private readonly MonoBehaviour corutinesHandler;
        private readonly LevelUpInterstitial levelUpInterstitial;
        private readonly MissionGoalDisplay objectiveBarDisplay;

        private readonly List<IBoardWorker> boardWorkers;

        /// <summary>
        /// Threshold at which each level starts, indexed by the enum's int value; a negative
        /// setting becomes int.MaxValue, so that level is never reached.
        /// </summary>
        private int[] levelsFirstNumber;
        /// <summary>
        /// Cap on ExperiencePoints, equal to the Red threshold.
        /// </summary>
        private int maxExperiencePoints;

        public BoardGameDangerLevel(BoardGameController boardController, MonoBehaviour corutinesHandler, IBoardGameSettings boardSettings, AutoSaveManager saveManager)
        {
            this.boardController = boardController;
            this.corutinesHandler = corutinesHandler;
            this.boardSettings = boardSettings;
            this.saveManager = saveManager;
            levelUpInterstitial = UI.UIManager.Instance.GeneralFrontUI.InstersitialsManager.LevelUpInterstitial;
            objectiveBarDisplay = UI.UIManager.Instance.GeneralBackUI.MissionGoalDisplay;

            // The controller and objective bar must be idle before a new level is announced.
            boardWorkers = new List<IBoardWorker>(){this.boardController, this.objectiveBarDisplay};

            // The thresholds must exist before LoadData works out a level.
            DefineDangerLevels();
            SubscribeEvents();
            LoadData();
        }

        #region Properties

        public int ExperiencePoints { get; private set; }
        public DangerLevel DangerLevel { get; private set; }
        public bool IsWorking { get; private set; }

        #endregion

        #region Events

        public event Action<int> OnNewExperienceGain;
        public event Action OnNewDangerLevel;

        #endregion

        #region Methods

        private void DefineDangerLevels()
        {
            levelsFirstNumber = new int[4];
            levelsFirstNumber[(int) global::DangerLevel.Blue] = 0;
            levelsFirstNumber[(int) global::DangerLevel.Yellow] = boardSettings.LvlYellow < 0
                ? int.MaxValue
                : boardSettings.LvlYellow;
            levelsFirstNumber[(int) global::DangerLevel.Orange] = boardSettings.LvlOrange < 0
                ? int.MaxValue
                : boardSettings.LvlOrange;
            levelsFirstNumber[(int) global::DangerLevel.Red] = boardSettings.LvlRed < 0
                ? int.MaxValue
                : boardSettings.LvlRed;
            maxExperiencePoints = levelsFirstNumber[(int) global::DangerLevel.Red];
        }

        /// <summary>
        /// Progress within the current level. With thresholds 0, 7, 19 and 43 and a total of 20 at
        /// Orange, Current is 20 - 19 = 1 and NeededForNext is 43 - 19 = 24. Red returns only
        /// IsMax, because there is no next threshold.
        /// </summary>
        public DangerProgress GetCurrentLevelProgress()
        {
            var data = new DangerProgress();
            if (DangerLevel == global::DangerLevel.Red)
            {
                data.IsMax = true;
            }
            else
            {
                data.IsMax = false;
                int lastLvlExpPoints = levelsFirstNumber[(int) DangerLevel];
                data.Current = ExperiencePoints - lastLvlExpPoints;
                data.NeededForNext = levelsFirstNumber[(int) DangerLevel + 1] - levelsFirstNumber[(int) DangerLevel];
            }

            return data;
        }

        private void SubscribeEvents()
        {
            // Only characters already in the list when this object is built are subscribed.
            var chars = boardController.BoardCharacters;
            foreach (var character in chars)
            {
                character.OnExperienceGain += AddExperience;
            }
        }

        private void LoadData()
        {
            var sceneData = saveManager.GetSavedSceneData();
            // Without saved scene data the total stays 0 and the level keeps its default.
            if (sceneData == null) return;
            ExperiencePoints = sceneData.experiencePoints;
            // initial is true here, so a restored level skips the interstitial; IsWorking is not
            // set on this path.
            CheckNewLevel(true);
        }

        private void AddExperience(int experience)
        {
            // Zero or negative gains are ignored and raise no event.
            if (experience <= 0) return;

            IsWorking = true;
            ExperiencePoints += experience;
            // Clamped between 0 and the Red threshold, so experience beyond Red is dropped.
            ExperiencePoints = Mathf.Clamp(ExperiencePoints, 0, maxExperiencePoints);

            if (OnNewExperienceGain != null) OnNewExperienceGain(experience);
            // The recheck runs one second later; DOTween's final true argument makes the delay
            // ignore time scale.
            DOVirtual.DelayedCall(1f, (() => { CheckNewLevel(); }), true);
        }

        private void CheckNewLevel(bool initial = false)
        {
            var newLevel = global::DangerLevel.Blue;
            // Each threshold at or below the total is checked in order and the last match wins:
            // with thresholds 0, 7, 19 and 43, a total of 20 gives Orange.
            for (int i = 0; i < levelsFirstNumber.Length; i++)
            {
                if (ExperiencePoints >= levelsFirstNumber[i]) newLevel = (DangerLevel) i;
            }

            // When the level is unchanged, the working state ends straight away.
            if (newLevel == DangerLevel)
            {
                IsWorking = false;
                return;
            }

            DangerLevel = newLevel;
            corutinesHandler.StartCoroutine(UpdateDangerLevel(initial));
        }

        private IEnumerator UpdateDangerLevel(bool initial)
        {
            yield return corutinesHandler.StartCoroutine(WaitForWorkers());

            // For a restored level no interstitial is shown, so FinishUpdating is not subscribed
            // or called.
            if (!initial)
            {
                levelUpInterstitial.OnInterstitialShowed += FinishUpdating;
                levelUpInterstitial.ShowInterstitial();
            }

            SetMusic();

            if (OnNewDangerLevel != null) OnNewDangerLevel();
        }

        private void SetMusic()
        {
            string levelMusic;
            switch (DangerLevel)
            {
                case global::DangerLevel.Blue:
                default:
                    levelMusic = MUSIC_ID_LEVEL_BLUE;
                    break;
                case global::DangerLevel.Yellow:
                    levelMusic = MUSIC_ID_LEVEL_YELLOW;
                    break;
                case global::DangerLevel.Orange:
                    levelMusic = MUSIC_ID_LEVEL_ORANGE;
                    break;
                case global::DangerLevel.Red:
                    levelMusic = MUSIC_ID_LEVEL_RED;
                    break;
            }

            // Plays the playlist clip named by the level's id through MasterAudio.
            MasterAudio.TriggerPlaylistClip(levelMusic);
        }

        private IEnumerator WaitForWorkers()
        {
            for (int i = 0; i < boardWorkers.Count; i++)
            {
                while (boardWorkers[i] != null && boardWorkers[i].IsWorking)
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Unsubscribes itself, so each interstitial clears IsWorking once.
        /// </summary>
        private void FinishUpdating()
        {
            levelUpInterstitial.OnInterstitialShowed -= FinishUpdating;
            IsWorking = false;
        }

        #endregion
    }
}
