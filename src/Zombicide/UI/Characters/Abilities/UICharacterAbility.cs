/*
 * Toggles an ability row's highlight, showing the highlight background and upgrade arrows
 * together, and tints both backgrounds with one color. Each reference is optional and is skipped
 * when unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.Characters.Abilities
{
    public class UICharacterAbility : MonoBehaviour
    {
        [SerializeField]
        private Image _higlightBackground;

        [SerializeField]
        private Image _regularBackground;

        [SerializeField]
        private GameObject _upgradeArrows;
       
        /// <summary>
        /// The regular background is not toggled here; it keeps its state, and the highlight
        /// background is shown or hidden alongside it.
        /// </summary>
        public void SetHighlighted(bool higlighted)
        {
            if (_higlightBackground != null)
            {
                _higlightBackground.gameObject.SetActive(higlighted);
            }

            if (_upgradeArrows != null)
            {
                _upgradeArrows.SetActive(higlighted);
            }
        }
        
        public void Colorize(Color color)
        {
            if (_higlightBackground != null)
            {
                _higlightBackground.color = color;
            }

            if (_regularBackground != null)
            {
                _regularBackground.color = color;
            }
        }
    }
}
