/*
 * Formats the text with two values: the character level the weapon's level requires, or 0 without
 * relation info, and the weapon class name, or empty without a class.
 */
using Selrolor.Zombicide.Backend.Types;
using System;

namespace Selrolor.Zombicide.UI.Weapons.Selection
{
	public class UIWeaponSelectionCharacterLevelRequirement : UITextView<IWeapon>
	{
		public override void Refresh()
		{
			if (this.UIText != null)
			{
				if (Data == null)
				{
					return;
				}
				var weaponClass = Data.StaticInfo.Class;
                var info = Data.Level as IWeaponLevelRelations;
				this.UIText.Format(info != null ? info.CharacterLevel : 0, (null != weaponClass) ? weaponClass.Name : String.Empty);
			}
		}
	}
}
