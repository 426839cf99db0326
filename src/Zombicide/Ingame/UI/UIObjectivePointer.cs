/*
 * UI pointer for one mission goal position. Init caches the UI manager's canvas and the parent's
 * rect, and must run before Show. Show refreshes the goal icon, hands the target to
 * UIPointWorldPosition and subscribes to its in-area and out-of-area events, which scale the
 * pointer away or back. Hide unsubscribes and deactivates.
 */
namespace Selrolor.Zombicide.Ingame.UI
{
    using DG.Tweening;
    using Selrolor.Zombicide.UI;
    using UnityEngine;

    [RequireComponent(typeof(UIPointWorldPosition))]
    public class UIObjectivePointer : MonoBehaviour
    {
        [SerializeField]
        private UIMissionGoalIcon missionGoalIcon;
        [SerializeField]
        private UIPointWorldPosition poisitonPointer;

        private RectTransform canvasRect;
        private RectTransform pointArea;

        public void Init()
        {
            if(null == poisitonPointer)
            {
                poisitonPointer = GetComponent<UIPointWorldPosition>();
            }
            canvasRect = UIManager.Instance.GetComponent<RectTransform>();
            // The parent rect becomes the pointing area, so the pointer must be created under its
            // intended area.
            pointArea = transform.parent.GetComponent<RectTransform>();
        }

        public void Show(Ingame.Missions.IMissionGoal missionGoal, Vector2 goalPositon)
        {
            gameObject.SetActive(true);

            missionGoalIcon.Refresh(missionGoal);

            poisitonPointer.CanvasRect = canvasRect;
            poisitonPointer.PointingArea = pointArea;
            poisitonPointer.Target = goalPositon;

            poisitonPointer.OnTargetInArea.AddListener(HideAnimation);
            poisitonPointer.OnTargetOutArea.AddListener(ShowAnimation);
        }

        public void Hide()
        {
            poisitonPointer.OnTargetInArea.RemoveListener(HideAnimation);
            poisitonPointer.OnTargetOutArea.RemoveListener(ShowAnimation);

            gameObject.SetActive(false);
        }

        private void ShowAnimation()
        {
            transform.DOScale(Vector3.one, 0.3f);
        }

        private void HideAnimation()
        {
            transform.DOScale(Vector3.zero, 0.3f);
        }
    }
}
