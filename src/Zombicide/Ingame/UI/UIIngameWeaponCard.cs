/*
 * View for one weapon card in the in-game hand. Install stores the weapon and CardClicked raises
 * OnWeaponClicked with it, while the other methods switch the card's look: scaled up with DOTween
 * when selected, dimmed and non-interactive when it cannot be chosen. ResetToDefault restores full
 * alpha, interactivity, outlines, scale and horizontal anchor.
 */
using System;
using DG.Tweening;
using Selrolor.Zombicide.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIIngameWeaponCard : MonoBehaviour, IUIContainer<IBoardWeapon>
    {
        [SerializeField] private CanvasGroup _canvasGroup;
        [SerializeField] private RectTransform _rectTransform;
        [SerializeField] private Transform _weapon;
        [SerializeField] private Image _warningClickable;

        [SerializeField] private GameObject _wepaonInfoPart;

        private IBoardWeapon weapon;
        
        public UnityEvent onSelect;
        public UnityEvent onUnSelect;
        
        private const float SELECTED_SCALE = 1.3f;
        private const float DEFAUTL_SCALE = 1f;
        private const float GROW_TIME = 0.3f;
        private const float NOTACTIVE_ALPHA = 0.5f;
        private const float DEFAULT_ALPHHA = 1f;
        

        public event Action<IBoardWeapon> OnWeaponClicked;

        public void Install(IBoardWeapon value)
        {
            weapon = value;
        }


        public void SetSelected()
        {
            onSelect.Invoke();
            transform.DOScale(SELECTED_SCALE, GROW_TIME);
        }

        public void SetUnselected()
        {
            onUnSelect.Invoke();
            transform.DOScale(DEFAUTL_SCALE, GROW_TIME);
        }


        public void SetChoisePossible(bool possible)
        {
            // A possible choice gets full alpha and interaction and hides the warning image;
            // otherwise alpha drops to 0.5 and the warning shows.
            _canvasGroup.alpha = possible ? DEFAULT_ALPHHA : NOTACTIVE_ALPHA;    
            _canvasGroup.interactable = possible;
            _warningClickable.enabled = !possible;
        }

        public void SetPossibleToSelect()
        {
            _canvasGroup.alpha = NOTACTIVE_ALPHA;
            _canvasGroup.interactable = false;
            // Alpha was just set to 0.5, so this always turns the outlines off.
            SwitchOutlines(_canvasGroup.alpha == DEFAULT_ALPHHA);
        }

        public void SetNotInteractable()
        {
            _canvasGroup.interactable = false;
        }

        public void ResetToDefault()
        {
            _warningClickable.enabled = true;
            // Running tweens on the weapon are stopped before its scale is set, so a pending tween
            // cannot overwrite it.
            _weapon.DOKill();
            // An X scale of -1 mirrors the weapon horizontally.
            _weapon.localScale = new Vector3(-1,1,0);

            onUnSelect.Invoke();

            _canvasGroup.alpha = DEFAULT_ALPHHA;
            _canvasGroup.interactable = true;

            // Alpha is 1 here, so outlines are turned back on.
            SwitchOutlines(_canvasGroup.alpha == DEFAULT_ALPHHA);

            transform.DOScale(DEFAUTL_SCALE, GROW_TIME);
            _rectTransform.DOAnchorPosX(0, GROW_TIME);
        }

        public void CardClicked()
        {
            OnWeaponClicked?.Invoke(weapon);
        }

        private void SwitchOutlines(bool enabled)
        {
            // Passing true also collects outlines on inactive children.
            var outlines =  GetComponentsInChildren<Outline>(true);
            foreach (var outline in outlines)
            {
                outline.enabled = enabled;
            }
        }
    }
}
