/*
 * Shows a weapon level as improvable when the next update's critical probability exceeds the
 * current one.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
	public class UIWeaponLevelCriticalAccuracyAvailability : UIAvailability<IWeaponLevel>
	{
		protected override bool GetAvailability()
		{
			var updatableLevel = Data as IWeaponLevelUpdatable;
			var nextUpdate = updatableLevel != null ? updatableLevel.NextUpdate : null;
			IWeaponLevelStats nextProps = nextUpdate != null ? nextUpdate.Stats : null;
			IWeaponLevelPrecision nextPrecision = nextProps != null ? nextProps.Precision : null;
			// Every missing value reads as 0. So with no next update the result is false unless
			// the current value is negative, and with no current precision any positive next value
			// counts as an increase.
			float nextAccuracy = nextPrecision != null ? nextPrecision.CriticalProbability : 0f;

            var curProps = Data != null ? Data.Stats : null;
            var curPrecision = curProps != null ? curProps.Precision : null;
            var curAccuracy = curPrecision != null ? curPrecision.CriticalProbability : 0f;

            return nextAccuracy > curAccuracy;
		}
	}
}
