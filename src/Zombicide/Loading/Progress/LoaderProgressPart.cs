/*
 * One tracked step, measured either by a count toward maxCount or by unscaled time since start
 * toward maxTime. It moves from Undefined to Started on the first Start or SetProgress, and to
 * Done on Finish. Only a Done part reports 1.
 */
using System;
using UnityEngine;

namespace Selrolor.Zombicide.Loading.Progress
{
	public class LoaderProgressPart
	{
		public float currentCount;
		public float maxCount;
		public float maxTime;
		public float startTime;

		public LoaderProgressPart(object reason, LoaderProgressPartType type, float value, int weight = 1)
		{
			Reason = reason;
			
			UpdateParameters(type, value, weight);
		}

		public object Reason { get; private set; }

		public LoaderProgressPartState State { get; private set; }

		public LoaderProgressPartType Type { get; private set; }

		public int Weight { get; private set; }

		public bool IsDone => State == LoaderProgressPartState.Done;

		public float Progress => GetProgress();

		private float GetProgress()
		{
			switch (State)
			{
				case LoaderProgressPartState.Started:
					// Example: a Time part with maxTime 4 that started 3 seconds ago gives 0.75. A
					// Count part at 3 of 10 gives 0.3. A zero target gives 0.
					var progress = Type == LoaderProgressPartType.Count ?
										maxCount > 0 ? currentCount / maxCount : 0 :
											maxTime > 0 ? (Time.unscaledTime - startTime) / maxTime : 0;
					
					// The value is clamped to 0..0.99, so an overrun never looks finished.
					return Mathf.Max(Mathf.Min(progress, 0.99f), 0);
				
				case LoaderProgressPartState.Done:
					return 1f;
				
				case LoaderProgressPartState.Undefined:
				default:
					return 0f;
			}
		}

		public void Finish()
		{
			State = LoaderProgressPartState.Done;
		}

		public void Reset()
		{
			State = LoaderProgressPartState.Undefined;

			currentCount = 0;
			startTime = 0;
		}

		public void Start()
		{
			SetProgress(0);
		}

		public void SetProgress(float progress)
		{
			// Done is final until Reset.
			if (State == LoaderProgressPartState.Done)
				return;

			// For Count parts the value is a count, not a fraction. Time parts record only the
			// first start time, so repeated calls do not restart the clock.
			if (Type == LoaderProgressPartType.Count)
				currentCount = Mathf.Max(progress, 0);
			else if (State == LoaderProgressPartState.Undefined)
				startTime = Time.unscaledTime;

			State = LoaderProgressPartState.Started;
		}
		
		public void UpdateParameters(LoaderProgressPartType type, float value, int weight = 1)
		{
			Type = type;

			// Negative targets and weights are raised to 0. Switching the type keeps the other
			// target's old value.
			value = Mathf.Max(value, 0);
			if (Type == LoaderProgressPartType.Count)
				maxCount = value;
			else
				maxTime = value;
			
			Weight = Mathf.Max(weight, 0);
		}

		public override string ToString() => $"{{{Reason}}}";
	}
}
