// Stand-in for UnityEngine.UI (Unity UI): GraphicRaycaster, which finds the active raycast-target Graphics under its canvas that
// contain the pointer's screen position (under a CanvasGroup that blocks no raycasts excluded), topmost first.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var canvas = GetComponent<Canvas>();
            var cam = canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : Camera.main;
            var hits = new List<RaycastResult>();
            foreach (var graphic in GetComponentsInChildren<Graphic>())
            {
                if (!graphic.isActiveAndEnabled || !graphic.raycastTarget || graphic.rectTransform == null || !BlocksRaycasts(graphic.transform)) continue;
                if (!RectTransformUtility.RectangleContainsScreenPoint(graphic.rectTransform, eventData.position, cam)) continue;
                hits.Add(new RaycastResult { gameObject = graphic.gameObject, module = this });
            }
            hits.Reverse(); // drawn later = on top
            resultAppendList.AddRange(hits);
        }

        static bool BlocksRaycasts(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group == null || !group.enabled) continue;
                if (!group.blocksRaycasts) return false;
            }
            return true;
        }
    }
}
