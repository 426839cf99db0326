/*
 * Shows a copy of this component on the UI canvas, placed where a source object appears on screen,
 * with the icon of an action type, then tweens it to an ActionBubble. When the tween ends, the
 * copy is destroyed, and the bubble is reset to an empty slot if it holds no action and is not
 * locked. DisplayMinusAction caches the canvas RectTransform first, because ExecutionEffect needs
 * it to map world objects onto the canvas.
 */
using DG.Tweening;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.UI;
using UnityEngine;
using UnityEngine.UI;

public class MinusAction : MonoBehaviour
{
    [SerializeField]
    private RectTransform rectTrans;

    [SerializeField]
    Transform _effectParent;

    [SerializeField]
    private Image actionIcon;

    private RectTransform canvasRectTrans;

    public void DisplayMinusAction(Transform startTransform, ActionBubble uiTargetAction, ActionType type)
    {
        // Must be set before ExecutionEffect, whose non-UI branch reads this canvas's sizeDelta.
        canvasRectTrans = UIManager.Instance.GetComponent<RectTransform>();
        ExecutionEffect(startTransform, uiTargetAction, type);
    }

    private void ExecutionEffect(Transform startingTransform, ActionBubble uiTargetAction, ActionType typeToShow)
    {
        // The work is done on a clone, so this template object is never moved or destroyed and can
        // be reused for every call.
        MinusAction uiEffecInstance = Instantiate(this);
        uiEffecInstance.actionIcon.sprite = ActionsIconsHolder.Instance.GetActionIcon(typeToShow);
        uiEffecInstance.gameObject.SetActive(true);

        Vector2 spawnLocation = transform.position;
        Vector3 endLocation = uiTargetAction.transform.position;

        // Both branches overwrite spawnLocation, so the template position read above never reaches
        // the clone.
        if(startingTransform is RectTransform)
        {
            Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(Camera.main, startingTransform.position);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(UIManager.Instance.GetComponent<RectTransform>(), screenPos, Camera.main, out spawnLocation);
        }
        else
        {
            // Viewport coordinates run from 0 to 1 across the screen; the next line maps them onto
            // canvas-local units centred on the canvas middle, e.g. canvas 1920x1080 and viewport
            // (0.75, 0.5) give (1440 - 960, 540 - 540) = (480, 0).
            Vector2 objPosition = Camera.main.WorldToViewportPoint(startingTransform.position);
            Vector2 ProportionalPosition = new Vector2(objPosition.x * canvasRectTrans.sizeDelta.x - canvasRectTrans.sizeDelta.x * 0.5f, objPosition.y * canvasRectTrans.sizeDelta.y - canvasRectTrans.sizeDelta.y * 0.5f);

            spawnLocation = ProportionalPosition; 
        }

        // worldPositionStays is false, so the canvas-local spawnLocation assigned next is used as
        // given under the new parent.
        uiEffecInstance.transform.SetParent(UIManager.Instance.ActionHelpersUI.transform, false);
        uiEffecInstance.transform.localPosition = spawnLocation;

        // endLocation is the bubble's world position captured at spawn, so the icon flies to where
        // the bubble was when the call started.
        uiEffecInstance.transform.DOMove(endLocation, 0.9f).OnComplete(() =>
        {
            // Checked when the tween finishes; ActionsInfoUI.DiscardAction sets the bubble to None
            // before starting this effect, so an unlocked discarded bubble ends up shown as empty.
            if(uiTargetAction.AssaignedAction == ActionType.None && !uiTargetAction.IsLocked)
            {
                uiTargetAction.SetAsEmpty();
            }
            Destroy(uiEffecInstance.gameObject);
        });
    }
}
