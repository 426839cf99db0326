/*
 * Wraps one mutable inventory item as a weapon, building a level part and static info from the
 * same spreadsheet record. Initialization and the IsInitialized state come from the level part.
 * Any change the level part reports is raised again on this object with an empty property name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Inventories.MutableItems;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.Weapons;
using RSG;

namespace Selrolor.Zombicide.Backend
{
    public class BackendWeapon : BackendEntity, IBackendWeapon
    {
        public BackendWeapon(IDictionary<string, object> source, BackendMutableItem mutableItem, BackendData backendData) : this(source, mutableItem, backendData, null) { }

        /// <summary>
        /// A null currentUpdateIdOverride is what the shorter constructor passes. The value goes
        /// only to the level part, not to the static info.
        /// </summary>
        public BackendWeapon(IDictionary<string, object> source, BackendMutableItem mutableItem, BackendData backendData, string currentUpdateIdOverride) : base(mutableItem)
        {
            BackendWeaponLevelUpdatable backendWeaponLevelUpdatable = new BackendWeaponLevelUpdatable(source, mutableItem, backendData, currentUpdateIdOverride);
            // The handler is attached before Level is exposed, so no level change after
            // construction is missed.
            backendWeaponLevelUpdatable.PropertyChanged += OnTradingPropertyChanged;
            Level = backendWeaponLevelUpdatable;

            StaticInfo = new BackendWeaponStaticInfo(source, backendData);
        }
        public IWeaponLevelUpdatable Level
        {
            get;
            private set;
        }
        public bool IsInitialized
        {
            get
            {
                return Level.IsInitialized;
            }
        }
        public IPromise Initialize()
        {
            return Level.Initialize();
        }

        /// <summary>
        /// The explicit IWeapon view returns the same level object, typed as IWeaponLevel.
        /// </summary>
        IWeaponLevel IWeapon.Level
        {
            get
            {
                return Level;
            }
        }

        public IWeaponStaticInfo StaticInfo
        {
            get;
            private set;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        private void OnTradingPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The sender and its property name are dropped. The empty name tells listeners to
            // treat every property of this weapon as changed.
            NotifyPropertyChanged(string.Empty);
        }
    }
}
