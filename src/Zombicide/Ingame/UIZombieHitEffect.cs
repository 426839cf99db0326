/*
 * Shows damage on a TextMesh as the value with a leading minus, so 3 appears as -3.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.Ingame
{
    public class UIZombieHitEffect : MonoBehaviour
    {
        [SerializeField] private TextMesh _text;

        public void SetValue(int value)
        {
            _text.text = $"-{value}";
        }
    }
}
