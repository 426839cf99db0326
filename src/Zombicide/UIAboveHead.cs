/*
 * UIAboveHeadExtraHealth shows "+N" for extra health by activating itself, and OnComplete
 * deactivates it again. On each enable, UIAboveHeadSkilFlying grows from zero to full scale in 0.2
 * seconds while rising 200 local units over one second. Its canvas group fades to zero during the
 * last half second, so the move and the fade end together.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide
{
    public class UIAboveHeadExtraHealth : MonoBehaviour
    {
        [SerializeField]
        private Text healthText;

        public void ShowExtraHealth(int extraHealth)
        {
            gameObject.SetActive(true);
            healthText.text = "+" + extraHealth;
        }
        
        public void OnComplete()
        {
            gameObject.SetActive(false);
        }
    }
    
    public class UIAboveHeadSkilFlying : MonoBehaviour
    {
        [SerializeField]
        private CanvasGroup _canvasGroup;

        private void OnEnable()
        {
            transform.localScale = Vector3.zero;
            var sequence = DOTween.Sequence();
            sequence.Append(transform.DOLocalMoveY(transform.localPosition.y + 200, 1)).Insert(0f, transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f)).Insert(0.5f, _canvasGroup.DOFade(0, 0.5f));
        }
    }
}
