/*
 * On each enable, tweens the alpha of a TextMeshPro text to the configured end value over the
 * configured duration after a delay; on disable it kills that tween and sets alpha back to one, so
 * the next enable fades from full opacity.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core.PathCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Effects
{
    [RequireComponent(typeof(TMP_Text))]
    public class UITMPFadeEffect : MonoBehaviour
    {
        [SerializeField] private TMP_Text _text;
        [SerializeField] private float _duration;
        [SerializeField] private float _endValue;
        [SerializeField] private float _delay;

        private Tween _alphaTween;

        private void Awake()
        {
            if (null == _text)
            {
                _text = GetComponent<TMP_Text>();
            }
        }

        private void OnEnable()
        {
            
            // The getter reads the current color, so the fade starts from whatever alpha the text
            // has at enable time.
            _alphaTween = DOTween.ToAlpha(
                () => _text.color,
                x => _text.color = x,
               _endValue, //End value
               _duration)
               .SetDelay(_delay);
        }

        private void OnDisable()
        {
            if (_alphaTween != null)
            {
                _alphaTween.Kill();
            }
            _text.color = new Color(_text.color.r, _text.color.g, _text.color.b, 1);
        }
    }
}
