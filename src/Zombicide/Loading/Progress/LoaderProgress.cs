/*
 * Combines weighted parts into one loading figure between 0 and 1. Parts are keyed by a reason
 * object, and each part counts in proportion to its weight over the total weight. The figure never
 * decreases and stays at most 0.99 until every part is finished; it then stays at 1 until Reset or
 * Clear. Part changes raise Updated, and Reset and Clear raise Reseted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.Loading.Progress
{
	public class LoaderProgress
	{
		/// <summary>
		/// High-water mark of the reported progress; reaching 1 makes IsDone true.
		/// </summary>
		private float minProgress;
		private readonly List<LoaderProgressPart> progressParts = new List<LoaderProgressPart>(capacity: 2);
		/// <summary>
		/// Cached value of 1 divided by the total weight, cleared whenever parts are added, updated
		/// or removed.
		/// </summary>
		private float? weightFactor;
		
		public event Action Updated;
		public event Action Reseted;

		public bool IsDone => minProgress >= 1;

		/// <summary>
		/// Reading this property can raise the high-water mark, so it is not a pure read.
		/// </summary>
		public float Progress => GetProgress();

		private void AddUpdatePart(LoaderProgressPart part, object reason, LoaderProgressPartType type, float value, int weight = 1)
		{
			if (part == null)
				progressParts.Add(new LoaderProgressPart(reason, type, value, weight));
			else
				part.UpdateParameters(type, value, weight);
			
			weightFactor = null;

			NotifyUpdated();
		}

		private LoaderProgressPart GetPart(object reason)
		{
			for (var i = progressParts.Count - 1; i >= 0; i--)
			{
				var part = progressParts[i];
				
				// Comparing with == on object compares references. The same reason instance must
				// therefore be used for every call; an equal but different instance, or a
				// separately boxed value, matches nothing.
				if (part.Reason == reason)
					return part;
			}
	
			return null;
		}

		private float GetProgress()
		{
			if (IsDone)
				return 1;
			
			weightFactor ??= GetWeightFactor();
			
			// With no parts, the loader is never done and reports 0.
			var isDone = progressParts.Count > 0;
			var progress = 0f;
			for (var i = progressParts.Count - 1; i >= 0; i--)
			{
				var part = progressParts[i];
				
				isDone &= part.IsDone;

				// Example: weights 1 and 3 give a factor of 0.25. A finished first part and a
				// second part at 0.5 sum to 0.25 + 0.375 = 0.625.
				progress += part.Progress * part.Weight * weightFactor.Value;
			}
		
			if (isDone)
			{
				minProgress = 1;
			
				return 1;
			}
			
			// A lower sum than before keeps the earlier value, so the bar never goes backwards.
			if (progress > minProgress)
				minProgress = Mathf.Min(progress, 0.99f);
			
			return Mathf.Min(minProgress, 0.99f);
		}

		private float GetWeightFactor()
		{
			var totalWeight = 0;
			for (var i = progressParts.Count - 1; i >= 0; i--)
				totalWeight += progressParts[i].Weight;

			return totalWeight > 0 ? 1f / totalWeight : 0f;
		}

		private void NotifyReseted()
		{
			Reseted?.Invoke();
		}

		private void NotifyUpdated()
		{
			Updated?.Invoke();
		}

		/// <summary>
		/// Keeps the parts and their parameters but returns every part to the not-started state.
		/// </summary>
		public void Reset()
		{
			minProgress = 0f;
			for (var i = progressParts.Count - 1; i >= 0; i--)
				progressParts[i].Reset();

			NotifyReseted();
		}
		
		public void Clear()
		{
			minProgress = 0f;
			weightFactor = null;
			progressParts.Clear();

			NotifyReseted();
		}

		public void AddPart(object reason, LoaderProgressPartType type, float value, int weight = 1)
		{
			var part = GetPart(reason);
			
			AddUpdatePart(part, reason, type, value, weight);
		}

		public void AddPart(LoaderProgressPartInformation partInformation)
		{
			AddPart(partInformation.Reason, partInformation.Parameters.Type, partInformation.Parameters.Value, partInformation.Parameters.Weight);
		}

		/// <summary>
		/// Unknown reasons are ignored here and in StartPart and SetPartProgress, and no Updated
		/// event is raised for them.
		/// </summary>
		public void FinishPart(object reason)
		{
			var part = GetPart(reason);
			if (part == null)
				return;
			
			part.Finish();
			
			NotifyUpdated();
		}

		public float GetPartProgress(object reason)
		{
			var part = GetPart(reason);
			if (part == null)
				return 0f;
			
			return part.Progress;
		}

		public void StartPart(object reason)
		{
			var part = GetPart(reason);
			if (part == null)
				return;
			
			part.Start();
			
			NotifyUpdated();
		}

		public void SetPartProgress(object reason, float progress)
		{
			var part = GetPart(reason);
			if (part == null)
				return;
			
			part.SetProgress(progress);

			NotifyUpdated();
		}
		
		/// <summary>
		/// Behaves the same as AddPart. An unknown reason creates a part; a known one gets its
		/// type, target and weight replaced but keeps its state.
		/// </summary>
		public void UpdatePart(object reason, LoaderProgressPartType type, float value, int weight = 1)
		{
			var part = GetPart(reason);

			AddUpdatePart(part, reason, type, value, weight);
		}

		public void UpdatePart(LoaderProgressPartInformation partInformation)
		{
			UpdatePart(partInformation.Reason, partInformation.Parameters.Type, partInformation.Parameters.Value, partInformation.Parameters.Weight);
		}
	}
}
