/*
 * Holds a weapon level for a view. It subscribes to the level's change notifications when the
 * level implements INotifyPropertyChanged, and it refreshes when a different level is assigned and
 * again at Start.
 */
using Selrolor.Zombicide.Backend.Types;
using System.ComponentModel;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponLevel : UIPropertyChangedNotifiable, IUIWeaponLevel
    {
        IWeaponLevel weaponLevel;

        public virtual IWeaponLevel WeaponLevel
        {
            get
            {
                return weaponLevel;
            }
            set
            {
                // Assigning the same level again does nothing, so there is no re-subscription and
                // no refresh.
                if (value == weaponLevel)
                    return;

                weaponLevel = value;

                // A level that does not raise change events sets the sender to null, which drops
                // any earlier subscription target.
                TargetSender = value as INotifyPropertyChanged;

                Refresh();
            }
        }

        public override void Dispose()
        {
            // Clearing through the setter also clears the sender and triggers one refresh with no
            // level.
            WeaponLevel = null;
        }

        protected override void Start()
        {
            base.Start();

            Refresh();
        }
    }
}
