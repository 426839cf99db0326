/*
 * Base component for weapon-bound UI. It holds one weapon reference, and subclasses override
 * Refresh to redraw from it; Dispose clears the weapon and redraws, and Start redraws only when a
 * weapon was set before it ran.
 */
namespace Selrolor.Zombicide.UI
{
    using Selrolor.Zombicide.Backend.Types;
    using UnityEngine;

    public class UIWeapon : UIDisposable, IUIWeapon
    {
        [SerializeField]
        private IWeapon weapon;

        public virtual IWeapon Weapon
        {
            get
            {
                return weapon;
            }

            // The setter does not call Refresh, so callers that assign a weapon must refresh
            // themselves.
            set
            {
                weapon = value;
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            weapon = null;
            Refresh();
        }

        public virtual void Refresh()
        {
        }

        private void Start()
        {
            if (weapon != null)
            {
                Refresh();
            }
        }

    }
}
