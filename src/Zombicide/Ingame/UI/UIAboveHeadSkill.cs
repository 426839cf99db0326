/*
 * Pops the object in each time it is enabled, tweening its scale from zero to one over 0.3
 * seconds.
 */
using DG.Tweening;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIAboveHeadSkill : MonoBehaviour
    {
        private void OnEnable()
        {
            transform.localScale = Vector3.zero;
            transform.DOScale(1, 0.3f);
        }
    }
}
