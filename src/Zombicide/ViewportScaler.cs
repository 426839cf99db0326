using UnityEngine;

namespace Selrolor.Zombicide
{
    [RequireComponent(typeof(RectTransform))]
    public class ViewportScaler : MonoBehaviour
    {
        /// <summary>
        /// Sizes the RectTransform to the main camera's orthographic view in world units. For
        /// example, orthographic size 5 at aspect 1.6 gives 16 by 10.
        /// </summary>
        void Awake()
        {
            RectTransform rect = GetComponent<RectTransform>();
            var cam = Camera.main;
            float width = cam.orthographicSize * cam.aspect * 2;
            float height = cam.orthographicSize * 2;
            rect.sizeDelta = new Vector2(width, height);
        }
    }
}
