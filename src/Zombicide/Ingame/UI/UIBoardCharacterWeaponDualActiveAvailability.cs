/*
 * Reports a weapon UI element as available only while the character holding that weapon has dual
 * wielding active; data that is not a character weapon, or has no character, reports unavailable.
 */
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Ingame.UI
{
	public class UIBoardCharacterWeaponDualActiveAvailability : UIAvailability<IWeapon>
	{
		protected override bool GetAvailability() {
			var characterWeapon = Data as ICharacterWeapon;
			if (characterWeapon == null || characterWeapon.Character == null) {
				return false;
			}
			return WeaponWithSkillsHelper.IsDualActive(characterWeapon.Character);
		}
	}
}
