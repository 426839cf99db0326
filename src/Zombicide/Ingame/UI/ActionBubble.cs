/*
 * Draws one slot of the action list. SetAsAction shows an action point's icon: gray without glow
 * when the point is locked, white with a glow in the action's colour when it is unlocked. It also
 * installs the point's board skill into child containers and refreshes the lock widget. SetAsEmpty
 * swaps in an empty-slot sprite and hides the glow, lock and info button. AssaignedAction and
 * IsLocked are read by ActionsInfoUI and MinusAction to pick which bubble a discard animates and
 * whether it is cleared. ShowDescription pushes the description panel right when it would sit
 * closer than MIN_EDGE_DISTANCE to the canvas edge.
 */
using DG.Tweening;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame.Characters;
using Selrolor.Zombicide.Ingame.Characters.Skills;
using Selrolor.Zombicide.UI;
using UnityEngine;
using UnityEngine.UI;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class ActionBubble : MonoBehaviour
    {
        /// <summary>
        /// Smallest distance, in canvas units, that ShowDescription keeps between the description
        /// panel and the edge measured by GetDistanceFromTheEdge.
        /// </summary>
        private const float MIN_EDGE_DISTANCE = 10f;
        [SerializeField]
        private Image bubbleImage;

        [SerializeField]
        private Image glowEffect;

        [SerializeField]
        private UIOnBoardSkillLock _lock;

        [SerializeField]
        private Sprite _emptySlotIcon;

        [SerializeField]
        private Sprite _emptyLockedSlotIcon;

        [SerializeField]
        private GameObject _infoButton;
        [SerializeField]
        private GameObject Description;
        [SerializeField]
        private RectTransform DescriptionBubble;

        /// <summary>
        /// Captured once in Awake so every ShowDescription starts from the original spot; without
        /// the reset, shifts would add up across calls.
        /// </summary>
        private Vector3 descriptionBackgroundDefaultPosition;

        Color activeColor = Color.white;

        Color lockedColor = Color.gray;

        /// <summary>
        /// ActionType.None marks a slot that is empty or has just been discarded.
        /// </summary>
        public ActionType AssaignedAction
        {
            get;
            set;
        }

        /// <summary>
        /// Is action point still locked (meaning we have unused skills to unlock it)
        /// </summary>
        public bool IsLocked
        {
            get;
            // Only SetAsAction writes this; SetAsEmpty leaves the previous value in place.
            private set;
        }

        private void Awake()
        {
            descriptionBackgroundDefaultPosition = DescriptionBubble.localPosition;
        }

        public void SetAsAction(IActionPoint actionPoint, bool wasUnlocked = false)
        {
            IsLocked = actionPoint.IsLocked;         
            
            if (actionPoint.IsLocked)
            {
                AssaignedAction = actionPoint.ActionType;
                glowEffect.gameObject.SetActive(false);
                bubbleImage.sprite = ActionsIconsHolder.Instance.GetActionIcon(actionPoint.ActionType);
                bubbleImage.color = lockedColor;
            } else
            {
                AssaignedAction = actionPoint.ActionType;
                glowEffect.gameObject.SetActive(true);
                glowEffect.color = ActionsIconsHolder.Instance.GetActionColor(actionPoint.ActionType);
                bubbleImage.sprite = ActionsIconsHolder.Instance.GetActionIcon(actionPoint.ActionType);
                bubbleImage.color = activeColor;
            }
            // The lock widget is shown for every assigned action, locked or not; only SetAsEmpty
            // hides it.
            _lock.gameObject.SetActive(true);
            // The skill, which may be null, is installed into the child containers before the lock
            // widget is refreshed with the wasUnlocked flag.
            UIContainer<BoardSkill>.InstallInChildren(transform, actionPoint.BoardSkill);
            _lock.Refresh(wasUnlocked);
            // The info button and the ability-level container are only set up when the point
            // carries a board skill.
            if (actionPoint.BoardSkill != null)
            {
                _infoButton.SetActive(true);
                UIContainer<IAbilityLevel>.InstallInChildren(transform, actionPoint.BoardSkill.AbilityLevel);
            } 
            else
            {
                _infoButton.SetActive(false);
            }
                  
        }

        public void SetAsEmpty(bool locked = false)
        {
            _infoButton.SetActive(false);
            AssaignedAction = ActionType.None;
            bubbleImage.color = activeColor;
            // The locked flag only picks the sprite; the colour is always the active white, unlike
            // a locked action.
            bubbleImage.sprite = (locked) ? _emptyLockedSlotIcon : _emptySlotIcon;
            glowEffect.gameObject.SetActive(false);
            _lock.gameObject.SetActive(false);
        }

        public void ShowDescription()
        {
            // Reset before measuring, so the distance reflects the default placement rather than a
            // previous shift.
            DescriptionBubble.localPosition = descriptionBackgroundDefaultPosition;
            Description.SetActive(true);
            float distanceFromTheEdge = GetDistanceFromTheEdge();
            if(distanceFromTheEdge < MIN_EDGE_DISTANCE)
            {
                var localPos = descriptionBackgroundDefaultPosition;
                // Shifts right by the shortfall, e.g. a distance of 4 moves the panel 10 - 4 = 6
                // units, which puts it exactly at MIN_EDGE_DISTANCE.
                localPos.x += (MIN_EDGE_DISTANCE - distanceFromTheEdge);
                DescriptionBubble.localPosition = localPos;
            }
        }

        private float GetDistanceFromTheEdge()
        {
            Vector3 desriptionWorldLocation = RectTransformHelpers.TransformWorldPointToCanvas(DescriptionBubble.position, DescriptionBubble);
            Vector2 sizeOfCanvas = UIManager.Instance.GetComponent<RectTransform>().sizeDelta;
            // Canvas x plus half the canvas width plus offsetMin.x; this is zero when the panel's
            // left offset lands half a canvas width left of the canvas origin.
            var distanceFromRightEdge = desriptionWorldLocation.x + sizeOfCanvas.x / 2 + DescriptionBubble.offsetMin.x;           
            return distanceFromRightEdge;
        }

        public void HideDescription()
        {
            Description.SetActive(false);
        }
    }
}
