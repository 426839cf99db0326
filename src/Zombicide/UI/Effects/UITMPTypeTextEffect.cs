/*
 * Reveals a TextMeshPro text one character at a time in a coroutine started by Execute, waiting
 * the configured seconds between steps, then raises a UnityEvent. A skip button, listened to only
 * while enabled, moves the counter to the end so the next step shows everything. Disabling shows
 * the full text and clears the running state.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI.Effects
{
    [RequireComponent(typeof(TMP_Text))]
    public class UITMPTypeTextEffect : MonoBehaviour
    {

        [SerializeField] private TMP_Text _text;
        [SerializeField] private float _speed;
        [SerializeField] private Button _skipButton;
        [SerializeField] private UnityEvent _onTextFullyDisplayed;

        private int _counter;
        private bool _isScrolling;
        private Coroutine _corutine;

        private void Awake()
        {
            if (null == _text)
            {
                _text = GetComponent<TMP_Text>();
            }
        }

        /// <summary>
        /// Ignores calls while the object is inactive, since a coroutine cannot start there, and
        /// while a run is already going, so runs never stack.
        /// </summary>
        public void Execute()
        {
            if (!gameObject.activeInHierarchy) 
            {
                return;
            }

            if (_corutine == null)
            {
                _corutine = StartCoroutine(TypeText());
            }
        }

        private void OnEnable()
        {
            _skipButton.onClick.AddListener(SkipToEnd);
        }

        private void OnDisable()
        {
            _skipButton.onClick.RemoveListener(SkipToEnd);
            _text.maxVisibleCharacters = 9999; 
            _isScrolling = false;
            _corutine = null;
        }

        private IEnumerator TypeText()
        {
            _isScrolling = true;
            _counter = 0;
            // Runs characterCount + 1 steps so the last one shows every character; with 3
            // characters it shows 0, 1, 2, then 3. After a skip the counter equals characterCount,
            // so the next step shows all and the loop ends.
            while (_counter <= _text.textInfo.characterCount)
            {
                _text.maxVisibleCharacters = _counter++;
                // In the shown code only OnDisable clears this flag mid-run; the text is then
                // shown in full and the loop stops.
                if(!_isScrolling)
                {
                    _text.maxVisibleCharacters = 9999;
                    break;
                }
                yield return new WaitForSeconds(_speed);
            }

            _isScrolling = false;
            _corutine = null;

            if (_onTextFullyDisplayed != null )
            {
                _onTextFullyDisplayed.Invoke();
            }
            
        }

        public void SkipToEnd()
        {
            _counter = _text.textInfo.characterCount;
        }
    }
}
