/*
 * Scrolls a credits RectTransform upward after a delay and pauses while the left mouse button is
 * held. OnEnable resets the content position and the countdown. Each frame, Update reads the mouse
 * button and then calls HandleAutoScrolling, which counts down timeBeforeAutoScrolling before
 * AutoScroll moves the content.
 */
using UnityEngine;

public class UICreditsController : MonoBehaviour
{
	private void OnEnable()
	{
		this.content.localPosition = Vector3.zero;
		// Scales the per-frame step by screen height, so a 1080-pixel screen gives 1.08 and the
		// speed follows the resolution.
		this.autoScrollResolutionFactor = (float)Screen.height * 0.001f;
		this.currentTimeToAutoScroll = this.timeBeforeAutoScrolling;
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			this.Pause();
		}
		if (Input.GetMouseButtonUp(0))
		{
			this.Unpause();
		}
		this.HandleAutoScrolling();
	}

	private void HandleAutoScrolling()
	{
		if (this.pauseScrolling)
		{
			return;
		}
		if (this.currentTimeToAutoScroll > 0f)
		{
			this.currentTimeToAutoScroll -= Time.deltaTime;
			if (this.currentTimeToAutoScroll <= 0f)
			{
				this.currentTimeToAutoScroll = 0f;
			}
		}
		else
		{
			this.AutoScroll();
		}
	}

	private void AutoScroll()
	{
		// Scrolling stops once the content's local Y reaches its own height.
		if (this.content.localPosition.y < this.content.sizeDelta.y)
		{
			this.content.position += new Vector3(0f, this.autoScrollSpeed * this.autoScrollResolutionFactor, 0f);
		}
	}

	private void Pause()
	{
		this.pauseScrolling = true;
	}

	private void Unpause()
	{
		this.pauseScrolling = false;
		// Releasing the button restarts the full delay, so scrolling resumes only after
		// timeBeforeAutoScrolling seconds.
		this.currentTimeToAutoScroll = this.timeBeforeAutoScrolling;
	}

	[SerializeField]
	private RectTransform content;

	private float currentTimeToAutoScroll;

	[SerializeField]
	private float timeBeforeAutoScrolling = 3f;

	[SerializeField]
	private float autoScrollSpeed = 1f;

	private bool pauseScrolling;

	private float autoScrollResolutionFactor = 1f;
}
