/*
 * Component bound to an updatable weapon level, whose property-change notifications reach it
 * through the notifiable base. Assigning a new level makes it the TargetSender and refreshes. The
 * interface setter accepts any level but keeps only updatable ones and stores null otherwise.
 */
namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    using Selrolor.Zombicide.Backend;
    using Selrolor.Zombicide.Backend.Catalogs;
    using Selrolor.Zombicide.Backend.Types;

    public class UIWeaponLevelUpdatable : UIPropertyChangedNotifiable, IUIWeaponLevel
    {
        private IWeaponLevelUpdatable weaponrLevel;

        IWeaponLevel IUIWeaponLevel.WeaponLevel
        {
            get
            {
                return WeaponLevel;
            }

            set
            {
                WeaponLevel = value as IWeaponLevelUpdatable;
            }
        }

        public virtual IWeaponLevelUpdatable WeaponLevel
        {
            get
            {
                return weaponrLevel;
            }

            set
            {
                // Reassigning the same level is ignored, which avoids a second refresh.
                if (value == weaponrLevel)
                {
                    return;
                }

                weaponrLevel = value;
                TargetSender = value;
                Refresh();
            }
        }

        public override void Dispose()
        {
            // Clearing through the setter also resets TargetSender to null and refreshes.
            WeaponLevel = null;
        }

        protected override void Start()
        {
            base.Start();
            // Refreshes at Start only if a level was assigned before the component started.
            if (WeaponLevel != null)
            {
                Refresh();
            }
        }
    }
}
