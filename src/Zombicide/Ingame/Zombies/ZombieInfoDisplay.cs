/*
 * Draws the status markers above one zombie: health numbers, move-reason icon, remaining action
 * icons, toxic mark, selection circle and noise indicator. BoardZombie creates it and calls Init,
 * then calls Refresh after damage and DiscardActionIcon for each spent action. The noise indicator
 * either pops up and hides again or, after KeepNoiseTokensShown, stays and shakes until
 * HideKeptTokens kills its tween.
 */
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.Ingame.Missions;

using UnityEngine;
using DG.Tweening;
using TMPro;

namespace Selrolor.Zombicide.Ingame.Zombies
{
    public class ZombieInfoDisplay : MonoBehaviour
    {
        private const string DOTWEEN_KEEP_NOISE_SHOWN_LABEL = "keep_noise_shown";
        /// <summary>
        /// Health at or above this value is shown as ??? instead of a number.
        /// </summary>
        private const int THRESHOLD_HEALTH_VALUE_TO_HIDE = 10000;
        private const float INFO_CIRCLE_APPEARING_DURATION = 15f;

        [SerializeField]
        private TextMeshPro[] unitNumbers;

        [SerializeField]
        private SpriteRenderer moveIcon;
        [SerializeField]
        private Sprite seeIcon;
        [SerializeField]
        private Sprite hearIcon;

        [SerializeField]
        private SpriteRenderer[] actionIcons;

        [SerializeField]
        private GameObject toxicIcon;

        [SerializeField]
        private ZombieInfoCircle zombieCircle;

        [SerializeField]
        private Transform zombieNoise;

        [SerializeField]
        private Animator animator;

        private int h_appear = Animator.StringToHash("appear");

        private int zombieActions;
        private BoardZombie _zombie;
        private bool keepNoiseTokensShown;

        public void Init(BoardZombie zombie)
        {
            _zombie = zombie;
            // Fixed at Init; the icon loops only cover this many entries of actionIcons.
            zombieActions = zombie.InitialActionPoints;

            for (int i = 0; i < actionIcons.Length; i++)
            {
                // All icons start hidden; RefreshActionIcons shows them.
                actionIcons[i].enabled = false;
            }

            foreach (var item in unitNumbers)
            {
                // The settings flag toggles the parent of each number, which hides the whole
                // health label.
                item.transform.parent.gameObject.SetActive(BoardGameController.Instance.Settings.HealthPointsEnabled);
            }
            zombieNoise.localScale = Vector3.zero;

            toxicIcon.SetActive(zombie.ZombieSpecies == ZombieSpecies.TOXIC);

            if (null != zombieCircle)
            {
                zombieCircle.Init(_zombie);
            }

            Refresh();
        }

        public void Refresh()
        {
            string healthPoints = _zombie.HealthPoints < THRESHOLD_HEALTH_VALUE_TO_HIDE
                ? $"{UINumbersConverter.Convert(_zombie.HealthPoints)}"
                : "???";
             
            foreach (var item in unitNumbers)
            {
                item.text = healthPoints;
            }
        }

        public void UpdateMoveIcon(BoardZombie.MoveType type)
        {
            moveIcon.sprite = type == BoardZombie.MoveType.BY_NOISE ? hearIcon : seeIcon;
        }

        /// <summary>
        /// Hides the visible icon with the lowest index. Example with 2 actions: the first call
        /// hides icon 0, the second hides icon 1, and a third finds none and changes nothing.
        /// </summary>
        public void DiscardActionIcon()
        {
            for (int i = 0; i < zombieActions; i++)
            {
                if (actionIcons[i].enabled)
                {
                    actionIcons[i].enabled = false;
                    break;
                }
            }
        }

        public void RefreshActionIcons()
        {
            for (int i = 0; i < zombieActions; i++)
            {
                actionIcons[i].enabled = true;
            }
        }

        public void ShowNoiseIndicator()
        {
            // The flag only affects the next call; setting it does not change an indicator that is
            // already showing.
            if (keepNoiseTokensShown)
            {
                ShowAndKeepNoiseIndicator();
            }
            else
            {
                ShowAndHideNoiseIndicator();
            }
        }

        private void ShowAndHideNoiseIndicator()
        {
            Sequence seq = DOTween.Sequence();
            // Scales in over 0.3 s, shakes for 0.5 s, then waits 1.5 s and shrinks over 0.5 s, 2.8
            // seconds in total.
            seq
                .Append(zombieNoise.DOScale(1f, 0.3f).SetEase(Ease.OutBack))
                .Append(zombieNoise.DOShakeRotation(0.5f, 90f, 10, 90, true))
                .Append(zombieNoise.DOScale(0f, 0.5f).SetDelay(1.5f));
            seq.Play();
        }

        private void ShowAndKeepNoiseIndicator()
        {
            zombieNoise.DOScale(1f, 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                // The shake loops forever. The id includes this instance's id, so HideKeptTokens
                // kills only this display's loop, and OnKill then resets the rotation and shrinks
                // the indicator.
                zombieNoise.DOShakeRotation(0.5f, 90f, 10, 90, true).SetLoops(-1, LoopType.Yoyo).SetId(DOTWEEN_KEEP_NOISE_SHOWN_LABEL + GetInstanceID()).OnKill(() =>
                {
                    zombieNoise.rotation = Quaternion.identity;
                    zombieNoise.DOScale(0f, 0.5f);
                });
            });
        }

        public void HideKeptTokens()
        {
            keepNoiseTokensShown = false;
            DOTween.Kill(DOTWEEN_KEEP_NOISE_SHOWN_LABEL + GetInstanceID());
        }

        public void KeepNoiseTokensShown()
        {
            keepNoiseTokensShown = true;
        }

        public void ShowCircleAppearing()
        {
            animator.SetTrigger(h_appear);
        }
    }
}
