/*
 * Extends the slider counter with two looks: after the base updates the slider, it compares
 * current to maximum count, swaps the background, border and fill sprites between the reached and
 * not-reached sets, and shows an upgrade part only when reached.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Gachas.Groups.Characters
{
    using Selrolor.Zombicide.UI.Effects;

    public class UICharactersGachaOpenRewardsStackEffectSliderCounterEffect : UISliderCounterEffect
    {
        [Serializable]
        private struct StateSprites
        {
            public Sprite BackgroundSprite;
            public Sprite BorderSprite;
            public Sprite FillSprite;
        }

        [SerializeField]
        private GameObject uiUpgradePart = null;
        [SerializeField]
        private Image uiSliderBorderImage = null;
        [SerializeField]
        private Image uiSliderBackgroundImage = null;
        [SerializeField]
        private Image uiSliderFillImage = null;
        [SerializeField]
        private StateSprites uiReachedState = default;
        [SerializeField]
        private StateSprites uiNotReachedState = default;

        protected override void Changing()
        {
            base.Changing();
            
            // Reached means current is at least the maximum; 5 of 5 or 6 of 5 is reached, 4 of 5
            // is not.
            var isNotReached = CurrentCount < MaxCount;

            var newState = isNotReached ? uiNotReachedState : uiReachedState;

            if (null != uiUpgradePart)
            {
                uiUpgradePart.SetActive(!isNotReached);
            }

            if (null != uiSliderBackgroundImage)
            {
                // Sprites are assigned only when they differ, so a change that keeps the same
                // state leaves the images as they are.
                if (uiSliderBackgroundImage.sprite != newState.BackgroundSprite)
                {
                    uiSliderBackgroundImage.sprite = newState.BackgroundSprite;
                }
            }

            if (null != uiSliderBorderImage)
            {
                if (uiSliderBorderImage.sprite != newState.BorderSprite)
                {
                    uiSliderBorderImage.sprite = newState.BorderSprite;
                }
            }

            if (null != uiSliderFillImage)
            {
                if (uiSliderFillImage.sprite != newState.FillSprite)
                {
                    uiSliderFillImage.sprite = newState.FillSprite;
                }
            }
        }

    }
}
