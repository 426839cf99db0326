/*
 * Shows a character's fire power, including its skills.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;

namespace Selrolor.Zombicide.UI
{
	public class UICharacterFirePowerText : UITextMeshProView<ICharacter>
    {
        public override void Refresh()
        {
            if (UIText != null)
            {
                if (Data == null)
                    return;

                // The fire power is computed by FirePowerHelper with skills counted, then
                // converted to text.
                FormatText(FirePowerHelper.CharacterWithSkillsFirePower(Data).Convert());
            }
        }
    }
}
