/*
 * Drives a gauge for the board's danger level: the colour follows the level, and the slider fill
 * is a per-level base plus progress toward the next level. Start subscribes Init to game start.
 * Init caches BoardDangerLevel, subscribes to its experience and level events, and sets both
 * visuals without animation. Afterwards, experience gains tween the slider over UPDATE_STATE_TIME
 * seconds, and a new level fades the colour over 0.3 seconds.
 */
using DG.Tweening;
using Selrolor.Zombicide.Ingame;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI
{
	public class DangerLevelIndicator : MonoBehaviour
	{
		public const float UPDATE_STATE_TIME = 1f;
		/// <summary>
		/// Base fill per level, in quarters of the slider.
		/// </summary>
		private const float BLUE_LEVEL_MARK_GAUGE_PERCENTAGE = 0.25f;
		private const float YELLOW_LEVEL_MARK_GAUGE_PERCENTAGE = 0.5f;
		private const float ORANGE_LEVEL_MARK_GAUGE_PERCENTAGE = 0.75f;
		private const float RED_LEVEL_MARK_GAUGE_PERCENTAGE = 1f;

		/// <summary>
		/// Progress within one level fills at most a quarter of the slider.
		/// </summary>
		private const int NUMBER_OF_DANGER_LEVELS = 4;

		[SerializeField]
		private Image[] gaugeColoredImages;
        [SerializeField]
		private Slider gaugeSlider;

	    private BoardGameDangerLevel boardDanger;

        
        void Start()
        {
            // Without a controller nothing is subscribed and the gauge is never initialised.
            var bgc = BoardGameController.Instance;
            if(null == bgc)
            {
                return;
            }

            bgc.OnGameStart += Init;
        }

	    private void Init()
	    {
	        boardDanger = BoardGameController.Instance.BoardDangerLevel;
            if (boardDanger == null)
            {
                return;
            }

            boardDanger.OnNewExperienceGain += OnExperienceGained;
            boardDanger.OnNewDangerLevel += OnNewDangerLevel;

            UpdateGaugeColor(false);
            UpdateGaugeLevel(false);

        }

	    private void OnExperienceGained(int experience)
	    {
	        UpdateGaugeLevel();
	    }

	    private void OnNewDangerLevel()
	    {
	        UpdateGaugeColor();
	    }

	    private void UpdateGaugeColor(bool animated = true)
		{
			// Only reached after Init has confirmed boardDanger exists, since the level event is
			// subscribed there.
			Color gaugeColor = GeneralHelpers.GetColorByDanger(boardDanger.DangerLevel);
			foreach (Image gaugeColoredImage in gaugeColoredImages) {
				if (animated) {
					gaugeColoredImage.DOColor(gaugeColor, 0.3f);
				} else {
					gaugeColoredImage.color = gaugeColor;
				}
			}
		}

		private void UpdateGaugeLevel(bool animated = true)
		{
		    if (boardDanger == null)
		    {
		        return;
		    }

            // Example: Yellow with 3 of 6 experience gives 0.5 + 0.5 / 4 = 0.625; Blue with no
            // progress gives 0.25.
            float currentValue = GetBottomLineFillForDangerLevel() + (GetCurrentDangerLevelProgressionPercentage() / NUMBER_OF_DANGER_LEVELS);

			if (animated) {
				// Tweens from the slider's current value and writes each step back into the
				// slider.
				DOTween.To(value => gaugeSlider.value = value, gaugeSlider.value, currentValue, UPDATE_STATE_TIME);
			} else {
				gaugeSlider.value = currentValue;
			}
		}

		private float GetBottomLineFillForDangerLevel()
        {         
            switch (boardDanger.DangerLevel)
            {
                case DangerLevel.Blue:
                // Any unlisted level falls through to the Blue base.
                default:
                    return BLUE_LEVEL_MARK_GAUGE_PERCENTAGE; 
                case DangerLevel.Yellow:
                    return YELLOW_LEVEL_MARK_GAUGE_PERCENTAGE; 
                case DangerLevel.Orange:
                    return ORANGE_LEVEL_MARK_GAUGE_PERCENTAGE; 
                case DangerLevel.Red:
                    return RED_LEVEL_MARK_GAUGE_PERCENTAGE; 
            }
        }

        private float GetCurrentDangerLevelProgressionPercentage()
        {
            DangerProgress optProgress = boardDanger.GetCurrentLevelProgress();
            // At maximum progress nothing is added, so the gauge rests at the level's base.
            if (optProgress.IsMax)
            {
                return 0f;
            }
            else
            {
                // Both operands are cast to float to avoid integer division, which would yield 0
                // for any partial progress.
                return (float) optProgress.Current / (float) optProgress.NeededForNext;
            }
        }
    }
}
