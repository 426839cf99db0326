/*
 * Finds the character holding the installed weapon in either hand and installs that character, or
 * null, into the character containers below this object, so holder-specific UI follows the weapon.
 */
namespace Selrolor.Zombicide.UI
{
    using Selrolor.Zombicide.Backend;
    using Selrolor.Zombicide.Backend.Types;
    using Selrolor.Zombicide.Tools;
    using System.Linq;
    using UnityEngine;

    public sealed class UIWeaponHolderInstaller : UIInstaller<IWeapon>
    {
        private ICharacter GetHolder()
        {
            if (Data == null)
            {
                return null;
            }

            // With no backend manager or data, the holder is null and no exception is thrown.
            if (Singleton<BackendManager>.Instance == null || Singleton<BackendManager>.Instance.Data == null)
            {
                return null;
            }

            // The weapon id is compared with the object id of each character's left and right hand
            // slots, and the first matching character is used.
            return Singleton<BackendManager>.Instance.Data.Characters.Values.FirstOrDefault(character =>
            {
                return string.Equals(Data.Id, BackendId.GetObjectId(character.Hands.LeftHandWeapon)) || string.Equals(Data.Id, BackendId.GetObjectId(character.Hands.RightHandWeapon));
            });
        }

        public override void Refresh()
        {
            var holder = GetHolder();
            UIContainer<ICharacter>.InstallInChildren(this, holder);
        }
    }
}
