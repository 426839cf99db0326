/*
 * Pooled on-board action buttons. The pool resets a button for one action, gives it a sprite and
 * cost icons, and places it at the board element the action targets. Each button starts inactive
 * at zero scale. Show activates it, scales it in and hides the door or barricade token's own icon.
 * Hide scales it out, restores that icon and deactivates it once the tween ends. Clicks reach
 * onClick listeners only while the button is shown.
 */
namespace Selrolor.Zombicide.Ingame
{
    using DG.Tweening;
    using Zombicide.Ingame.BoardParts;
    using UI;
    using UnityEngine;
    using UnityEngine.Events;
    using Zenject;
    using Zombicide.Ingame.Map;

    public class OnBoardAction : MonoBehaviour
    {
        /// <summary>
        /// Spawning with an action's info reuses a button, so Reinitialize resets every field that
        /// an earlier use could have changed.
        /// </summary>
        public class Pool : MonoMemoryPool<ActionsInfo.ActionInfo, OnBoardAction>
        {
            private const float BUTTON_Z_POSITION = -5f;

            protected override void Reinitialize(ActionsInfo.ActionInfo actionInfo, OnBoardAction item)
            {
                item.actionType = actionInfo.ActionType;
                item.AssignedElement = actionInfo.RealatedElement;

                // The world origin at button depth is the fallback placement. SetButtonPositon
                // overrides it for actions whose target it can locate.
                item.transform.position = new Vector3(0f, 0f, BUTTON_Z_POSITION);

                item.SetActionCost(actionInfo);
                item.Sprite = ActionsIconsHolder.Instance.GetActionButton(item.actionType);
                // The button is spawned hidden and at zero scale so that Show can animate it in
                // from nothing.
                item.gameObject.SetActive(false);
                item.buttonSprite.transform.localScale = Vector3.zero;
                // This is the default 3 by 3 clickable area. Move and Combat buttons replace it
                // with their zone's size.
                item.buttonArea.size = 3f * Vector2.one;
                // Without this, a reused button would still fire the runtime listeners added
                // during its previous use. Listeners set in the inspector are not removed by this
                // call.
                item.onClick.RemoveAllListeners();

                Zombicide.UI.UIContainer<ActionType>.InstallInChildren(item, item.actionType);

                SetButtonPositon(item);
            }

            /// <summary>
            /// Keeps the button depth and uses the target zone's centre. Move and Combat sit at the
            /// centre and cover the zone's area. Search, Collect and RescueSurvivor sit 2 units
            /// above the centre, and Medic 2 units below. Zone actions whose element is not a
            /// BoardZone keep the origin placement.
            /// </summary>
            private void SetButtonPositon(OnBoardAction item)
            {
                BoardZone zone = item.AssignedElement as BoardZone;

                switch(item.actionType)
                {
                    case ActionType.Move:
                    case ActionType.Combat:
                        {
                            // This break only leaves the switch, so the button keeps the origin
                            // position and the default area.
                            if (null == zone)
                            {
                                break;
                            }
                            item.transform.localPosition = new Vector3(zone.Positon.x, zone.Positon.y, BUTTON_Z_POSITION);
                            item.buttonArea.size = zone.WorldScale;
                        }
                        break;
                    case ActionType.Search:
                    case ActionType.Collect:
                    case ActionType.RescueSurvivor:
                        {
                            if (null == zone)
                            {
                                break;
                            }
                            item.transform.localPosition = new Vector3(zone.Positon.x, zone.Positon.y + 2f, BUTTON_Z_POSITION);
                        }
                        break;
                    case ActionType.Medic:
                        {
                            if (null == zone)
                            {
                                break;
                            }
                            item.transform.localPosition = new Vector3(zone.Positon.x, zone.Positon.y - 2f, BUTTON_Z_POSITION);
                        }
                        break;
                    case ActionType.OpenDoor:
                        {
                            item.transform.localPosition = new Vector3(item.AssignedElement.Positon.x, item.AssignedElement.Positon.y, BUTTON_Z_POSITION);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        public UnityEvent onClick;

        [SerializeField]
        SpriteRenderer buttonSprite;

        [SerializeField]
        private BoxCollider2D buttonArea;
        [SerializeField]
        private Transform _actionIconsHolder;
        [SerializeField]
        private SpriteRenderer[] actionIcons;

        private ActionType actionType;

        private bool _showed;

        public ActionType ActionType
        {
            get { return actionType; }
        }

        public BoardPart AssignedElement { get; private set; }

        public Sprite Sprite
        {
            get { return buttonSprite.sprite; }
            set { buttonSprite.sprite = value; }
        }

        /// <summary>
        /// Ignores clicks while hidden or hiding. During the scale-out tween the object can still
        /// be active.
        /// </summary>
        public void OnClicked()
        {
            if(_showed)
            {
                onClick.Invoke();
            }
        }

        public void Show()
        {
            _showed = true;

            gameObject.SetActive(true);
            buttonSprite.transform.DOScale(1.3f, 0.4f).SetEase(Ease.OutBack);
            _actionIconsHolder.DOScale(Vector3.one, 0.3f);
            

            if (this.AssignedElement != null)
            {
                BoardDoorToken doorToken = this.AssignedElement as BoardDoorToken;
                BoardBarricadeToken barricadeToken = this.AssignedElement as BoardBarricadeToken;
                if (doorToken != null)
                {
                    doorToken.ShowHideIcon(false);
                }
                if (barricadeToken != null)
                {
                    barricadeToken.ShowHideIcon(false);
                }
            }
        }

        public void Hide()
        {
            _showed = false;

            _actionIconsHolder.DOScale(Vector3.zero, 0.3f);
            // The button deactivates only if Show was not called again before the tween finished,
            // so a quick Hide followed by Show leaves it active.
            buttonSprite.transform.DOScale(Vector3.zero, 0.3f).OnComplete(() => { if(!_showed) gameObject.SetActive(false); });
            
            if (AssignedElement != null)
            {
                BoardDoorToken doorToken = AssignedElement as BoardDoorToken;
                BoardBarricadeToken barricadeToken = AssignedElement as BoardBarricadeToken;
                if (doorToken != null)
                {
                    doorToken.ShowHideIcon(true);
                }
                if (barricadeToken != null)
                {
                    barricadeToken.ShowHideIcon(true);
                }
            }
        }

        /// <summary>
        /// Hides every cost icon, then shows one icon per action point, in order, each set to that
        /// point's icon. Points beyond the icon count are dropped: with 3 icons and 4 points, icons
        /// 0 to 2 show the first three points.
        /// </summary>
        private void SetActionCost(ActionsInfo.ActionInfo actionInfo)
        {
            for(int i = 0; i < actionIcons.Length; ++i)
            {
                actionIcons[i].gameObject.SetActive(false);
            }
            if(actionInfo.HideActionCost)
            {
                return;
            }

            ActionType[] actionPoints = actionInfo.ActionPoints;
            for(int i = 0; i < actionPoints.Length; ++i)
            {
                if(i >= actionIcons.Length)
                {
                    return;
                }

                actionIcons[i].gameObject.SetActive(true);
                actionIcons[i].sprite = ActionsIconsHolder.Instance.GetActionIcon(actionPoints[i]);
            }
        }
    }
}
