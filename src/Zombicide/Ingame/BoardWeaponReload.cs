/*
 * Tracks whether a weapon must be reloaded before it can shoot again. It raises PropertyChanged
 * after every Reload or Shoot so views can refresh.
 */
using System.ComponentModel;

namespace Selrolor.Zombicide.Ingame
{
	public class BoardWeaponReload : INotifyPropertyChanged
	{
		public BoardWeaponReload(IBoardWeapon weapon)
		{
			_weapon = weapon;
		}

		public bool IsReadyToShoot => !_needReload;

		public void Reload()
		{
			_needReload = false;
			NotifyPropertyChanged();
		}

		public void Shoot()
		{
			// Only weapons whose current level has Reload set become unready. Others stay ready
			// after any number of shots.
			if (_weapon.Level.Stats.Reload)
			{
				_needReload = true;
			}
			NotifyPropertyChanged();
		}

		#region INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The default empty property name means "all properties changed" under
		/// INotifyPropertyChanged, so listeners should re-read IsReadyToShoot.
		/// </summary>
		private void NotifyPropertyChanged(string propertyName = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion

		IBoardWeapon _weapon;
		bool _needReload;
	}
}
