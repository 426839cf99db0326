/*
 * Executes the event on a short single-finger tap that lands outside this RectTransform. A tap
 * means the touch ended under 0.3 seconds of accumulated frame time and close to where it began.
 */
using Selrolor.Zombicide.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Events
{
  [RequireComponent(typeof(RectTransform))]
  public class OnClickOutsideRectEvent : BasicEvent
  {
    private Camera _camera;
    private RectTransform _rect;
    private float _touchDurationInUpdate;
    private Vector2 _startTouchPos;

    private void Start()
    {
      var canvas = this.GetComponentInParent<Canvas>();
      // Screen-space overlay canvases need a null camera for the rect test; other canvases use
      // their world camera, or the main camera when they have none.
      this._camera = canvas != null && canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : (canvas != null && canvas.worldCamera != null ? canvas.worldCamera : Camera.main);
      this._rect = this.GetComponent<RectTransform>();
    }

    public void Update()
    {
      if(Input.touchCount == 1)
      {
        if(Input.GetTouch(0).phase == TouchPhase.Began)
        {
          this._startTouchPos = Input.GetTouch(0).position;
          return;
        }
      }
      
      // Time accumulates only while exactly one touch is down, and any end of that touch resets
      // it.
      if(Input.touchCount == 1)
      {
        this._touchDurationInUpdate += Time.deltaTime;

        var touch = Input.GetTouch(0);
        if(touch.phase == TouchPhase.Ended && this._touchDurationInUpdate < 0.3f && this.IsDistanceLowEnouhg(touch.position))
        {
          if(!RectTransformUtility.RectangleContainsScreenPoint(
                this._rect,
                Input.mousePosition,
                this._camera))
          {
            this.Execute();
          }

          this._touchDurationInUpdate = 0f;
        }
        else if(touch.phase == TouchPhase.Ended)
        {
          this._touchDurationInUpdate = 0f;
        }
      }
    }

    private bool IsDistanceLowEnouhg(Vector2 touchPos)
    {
      // Compares squared pixel distance to avoid a square root: a move of 10,10 gives 200 and
      // passes, while 12,12 gives 288 and fails.
      return (touchPos - this._startTouchPos).sqrMagnitude < 250f;
    }
  }
}
