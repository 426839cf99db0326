/*
 * Makes a Button fire its click only on a second left click within two seconds of the previous
 * one. Update clears a pending first click one frame after any other mouse or touch release, and
 * submit fires straight away.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI
{
    public class UITwoClickButton : Button
    {
        const float MAX_SECOND_CLICK_DELAY = 2f;
        
        float clickCounts;
        FrameAction clickFrameAction;
        float clickLastTime;
        
        bool IncCounter()
        {
            var time = Time.unscaledTime;
            // Unscaled time ignores timeScale; clicks at 1.0s and 2.5s reach 2 and fire, while
            // 1.0s and 3.5s start again at 1.
            if (time > clickLastTime + MAX_SECOND_CLICK_DELAY)
            {
                ResetCounter();
            }
            clickCounts++;
            clickLastTime = time;
            // Tags this frame so Update doesn't treat the release that made this click as a reset.
            clickFrameAction = FrameAction.clickedFrame;
            return clickCounts >= 2;
        }

        void ResetCounter()
        {
            clickCounts = 0f;
        }



        public override void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Right and middle clicks neither count nor fire.
            if (eventData.button == UnityEngine.EventSystems.PointerEventData.InputButton.Left)
            {
                if (IncCounter())
                {
                    ResetCounter();
                    base.OnPointerClick(eventData);
                }
            }
        }
        /// <summary>
        /// Keyboard or gamepad submit fires at once and drops any pending first click.
        /// </summary>
        public override void OnSubmit(UnityEngine.EventSystems.BaseEventData eventData)
        {
            ResetCounter();
            base.OnSubmit(eventData);
        }



        void Update()
        {
            switch (clickFrameAction)
            {
                case FrameAction.clickedFrame:
                    clickFrameAction = FrameAction.undefined;
                    break;
                case FrameAction.resetNextFrame:
                    clickFrameAction = FrameAction.undefined;
                    ResetCounter();
                    break;
                default:
                    {
                        // A release not tagged as a click, even away from this button, resets the
                        // count on the next frame.
                        if (Input.GetMouseButtonUp(0))
                        {
                            clickFrameAction = FrameAction.resetNextFrame;
                        }
                        else for (int i = Input.touchCount - 1; i >= 0; i--)
                            {
                                var touch = Input.GetTouch(i);
                                if (touch.phase == TouchPhase.Ended)
                                {
                                    clickFrameAction = FrameAction.resetNextFrame;
                                    break;
                                }
                            }
                    }
                    break;
            }
        }


        enum FrameAction
        {
            undefined,
            clickedFrame,
            resetNextFrame,
        }
    }
}
