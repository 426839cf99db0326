/*
 * Pops the object in, upright, at a size scaled by camera zoom.
 */
namespace Selrolor.Zombicide.Ingame.UI
{
    using DG.Tweening;
    using UnityEngine;

    public class OnBoardInfoPopup : MonoBehaviour
    {
        private void Awake()
        {
            transform.rotation = Quaternion.identity;
            // An x scale of 1 and an orthographic size of 10 give a target scale of 1.2.
            float scale = transform.localScale.x * Camera.main.orthographicSize * 0.12f;
            transform.localScale = Vector3.zero;
            transform.DOScale(scale, 0.3f);
        }
    }
}
