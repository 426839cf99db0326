/*
 * Decides whether a weapon's dual-wield stats are shown. They appear only for a character weapon
 * whose character has dual active and holds a weapon in each hand, and they are re-evaluated
 * through the character's rank and hands, which are registered as senders.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;

namespace Selrolor.Zombicide.UI
{
public class UICharacterWeaponStatsWhenDualAvialability : UIAvailability<IWeapon>
{
    protected override bool GetAvailability()
    {
        if (!(Data is ICharacterWeapon castedWeapon) || castedWeapon.Character == null)
        {
            return false;
        }
        if (!WeaponWithSkillsHelper.IsDualActive(castedWeapon.Character))
        {
            return false;
        }
        IWeapon leftHandWeapon = castedWeapon.Character.Hands.LeftHandWeapon;
        IWeapon rightHandWeapon = castedWeapon.Character.Hands.RightHandWeapon;
        if (leftHandWeapon == null || rightHandWeapon == null)
        {
            return false;
        }
        // Picks the lower-level hand: left level 3 and right level 2 make only the right weapon
        // available. Equal levels also favor the right, and a weapon in neither hand is available
        // whenever the left is not lower.
        bool isLeftWeapon = leftHandWeapon == Data;
        return leftHandWeapon.Level.Number >= rightHandWeapon.Level.Number
            ? !isLeftWeapon
            : isLeftWeapon;
    }

    protected override void OnInstall(IWeapon value)
    {
        base.OnInstall(value);
        if (Data is ICharacterWeapon castedWeapon && castedWeapon.Character != null)
        {
            AddSender(castedWeapon.Character.Rank);
            AddSender(castedWeapon.Character.Hands);
        }
    }

    protected override void OnUninstall(IWeapon value)
    {
        base.OnUninstall(value);
        if (Data is ICharacterWeapon castedWeapon && castedWeapon.Character != null)
        {
            RemoveSender(castedWeapon.Character.Rank);
            RemoveSender(castedWeapon.Character.Hands);
        }
    }
}
}
