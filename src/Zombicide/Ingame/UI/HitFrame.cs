/*
 * Shows a hit panel with a character's face, name and board health, and can run a callback once
 * the fixed animation time has passed.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class HitFrame : MonoBehaviour
    {
        public const float ANIMATION_DURATION = 2.2f;

        [SerializeField]
        private Image charFace;

        [SerializeField]
        private Text charName;

        [SerializeField]
        private Text charHealth;

        /// <summary>
        /// The callback waits ANIMATION_DURATION seconds of scaled time in a coroutine on this
        /// object. Calling Disable before then stops the coroutine, and the callback never runs.
        /// </summary>
        public void ShowHitFrame(BoardCharacter character, Action callback = null)
        {
            gameObject.SetActive(true);
            // StaticInfo must be a BoardCharacterStaticInfo, otherwise the cast throws.
            charFace.sprite = ((BoardCharacterStaticInfo)character.StaticInfo).FaceIcon;
            charName.text = character.StaticInfo.Name;
            charHealth.text = string.Empty + character.Health.BoardHealth;
            if (callback != null)
            {
                StartCoroutine(InvokeAfterAnimation(callback));
            }
        }

        private IEnumerator InvokeAfterAnimation(Action callback)
        {
            yield return new WaitForSeconds(ANIMATION_DURATION);
            callback();
        }

        public void Disable()
        {
            gameObject.SetActive(false);
        }
    }
}
