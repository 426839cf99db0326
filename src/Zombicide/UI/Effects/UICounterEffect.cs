/*
 * Animates an integer count stepping from currentCount toward targetCount, either at a fixed rate
 * of steps per second or over a fixed duration, and raises start, change and complete events.
 * Setting TargetCount only records the goal; each frame, Update turns the time elapsed since
 * lastUpdateTime into whole steps and applies them. MaxCount is tracked separately and only
 * triggers change notifications. Reset snaps all three counts to one value without animating.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI.Effects
{
	public class UICounterEffect : MonoBehaviour
	{
		/// <summary>
		/// Points to the effect whose event is being raised, so listeners can read it. Each raiser
		/// saves and restores the previous value, so nested raises unwind correctly.
		/// </summary>
		public static UICounterEffect Current { get; private set; }

		public int CurrentCount
		{
			get
			{
				return this.currentCount;
			}
			set
			{
				if (value == this.currentCount)
				{
					return;
				}
				this.currentCount = value;
				this.Changing();
			}
		}

		public int MaxCount
		{
			get
			{
				return this.maxCount;
			}
			set
			{
				if (value == this.maxCount)
				{
					return;
				}
				this.maxCount = value;
				this.Changing();
			}
		}

		public int TargetCount
		{
			get
			{
				return this.targetCount;
			}
			set
			{
				if (value == this.targetCount)
				{
					return;
				}
				this.targetCount = value;
				this.Changing();
			}
		}

		public UnityEvent OnStart
		{
			get
			{
				return this.onStart;
			}
		}

		public UnityEvent OnChange
		{
			get
			{
				return this.onChange;
			}
		}

		public UnityEvent OnComplete
		{
			get
			{
				return this.onComplete;
			}
		}

		private float GetRate()
		{
			// FixedDuration uses the rate computed when the target last changed, not the
			// serialized rate.
			return (this.variant != UICounterEffect.EffectVariant.FixedDuration) ? this.rate : this.lastRate;
		}

		private float GetTime()
		{
			return (!this.ignoreTimeScale) ? Time.time : Time.unscaledTime;
		}

		protected virtual void Starting()
		{
			UICounterEffect current = UICounterEffect.Current;
			UICounterEffect.Current = this;
			this.onStart.Invoke();
			UICounterEffect.Current = current;
		}

		protected virtual void Changing()
		{
			UICounterEffect current = UICounterEffect.Current;
			UICounterEffect.Current = this;
			this.onChange.Invoke();
			UICounterEffect.Current = current;
		}

		protected virtual void Completing()
		{
			UICounterEffect current = UICounterEffect.Current;
			UICounterEffect.Current = this;
			this.onComplete.Invoke();
			UICounterEffect.Current = current;
		}

		protected virtual void Update()
		{
			// Idle: there is nothing to animate and no max change to announce.
			if (this.targetCount == this.currentCount && this.maxCount == this.lastMaxCount)
			{
				return;
			}
			// With no time elapsed no step can be taken, but a max change is still announced.
			if (this.GetTime() <= this.lastUpdateTime)
			{
				if (this.maxCount != this.lastMaxCount)
				{
					this.lastMaxCount = this.maxCount;
					this.Changing();
				}
				return;
			}
			if (this.targetCount != this.lastTargetCount)
			{
				this.Starting();
				if (this.variant == UICounterEffect.EffectVariant.FixedDuration)
				{
					// Example: from 0 to 50 with a duration of 1 gives 50 steps per second.
					this.lastRate = (float)Mathf.Abs(this.targetCount - this.currentCount) / this.duration;
				}
				// If the counter was at rest, the clock restarts so that idle time before the new
				// target does not turn into an instant jump.
				if (this.currentCount == this.lastTargetCount)
				{
					this.lastUpdateTime = this.GetTime();
				}
				this.lastTargetCount = this.targetCount;
			}
			this.lastMaxCount = this.maxCount;
			// Whole steps owed since lastUpdateTime, signed toward the target; for example, rate
			// 10 and 0.25 s elapsed give 2 steps.
			int num = Mathf.FloorToInt((this.GetTime() - this.lastUpdateTime) * this.GetRate()) * ((this.targetCount >= this.currentCount) ? 1 : -1);
			if (Mathf.Abs(num) > Mathf.Abs(this.targetCount - this.currentCount))
			{
				num = this.targetCount - this.currentCount;
			}
			// Advances the clock only by the time those steps used, here 0.2 s, so the leftover
			// 0.05 s carries into the next frame.
			this.lastUpdateTime += (float)Mathf.Abs(num) / this.GetRate();
			if (num == 0)
			{
				return;
			}
			this.currentCount += num;
			this.Changing();
			if (this.targetCount == this.currentCount)
			{
				this.Completing();
			}
		}

		protected virtual void Start()
		{
			this.lastUpdateTime = this.GetTime();
			this.Update();
		}

		public void Reset(int value)
		{
			if (value == this.currentCount && value == this.maxCount && value == this.targetCount)
			{
				return;
			}
			// An animation that is cut short still raises its completion.
			if (this.targetCount != this.currentCount)
			{
				this.Completing();
			}
			this.currentCount = value;
			this.maxCount = value;
			this.targetCount = value;
			this.lastUpdateTime = this.GetTime();
			this.lastTargetCount = this.targetCount;
			this.Changing();
		}

		[SerializeField]
		private int currentCount;

		private int lastMaxCount;

		private int lastTargetCount;

		private float lastUpdateTime;

		private float lastRate;

		[SerializeField]
		private int maxCount;

		[SerializeField]
		private int targetCount;

		[SerializeField]
		private UICounterEffect.EffectVariant variant;

		[SerializeField]
		private float duration = 1f;

		[SerializeField]
		private bool ignoreTimeScale = true;

		[SerializeField]
		private float rate = 1f;

		[SerializeField]
		private UnityEvent onStart;

		[SerializeField]
		private UnityEvent onChange;

		[SerializeField]
		private UnityEvent onComplete;

		public enum EffectVariant
		{
			FixedRate,
			FixedDuration
		}
	}
}
