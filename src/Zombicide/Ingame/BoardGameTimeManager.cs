/*
 * Controls Unity's global Time.timeScale, with a stored default speed clamped to 0–3 and a pause.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
	public class BoardGameTimeManager
	{
		private const float MAX_TIME_SCALE = 3.0f;
		
		private float _defaultTimeScale = 1.0f;
		public float DefaultTimeScale
		{
			get => _defaultTimeScale;
			set
			{
				// Out-of-range values are clamped, not rejected: 5 becomes 3 and -1 becomes 0.
				_defaultTimeScale = Mathf.Clamp(value, 0f, MAX_TIME_SCALE);
			}
		}
		
		public void SetDefaultTimeScale()
		{
			// StopTimeScale leaves the stored default untouched, so this call restores the speed
			// that was set before pausing.
			Time.timeScale = _defaultTimeScale;
		}

		public void StopTimeScale()
		{
			Time.timeScale = 0f;
		}
	}
}
