/*
 * Exposes an item's count, read live from the backend inventory as the user's free count for this
 * entity's Id. When the inventory raises a change whose property name equals this Id, the object
 * raises a "Count" change of its own.
 */
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Backend
{
	public class BackendCountable : BackendEntity, ICountable
	{
	    public const string PROPERTY_NAME_FOR_COUNT = "Count";

		protected readonly BackendInventory serverInventory;

	    public BackendCountable(Selrolor.Playlive.BaseResource serverItem, BackendData backendData)
            : base(serverItem)
	    {
			// backendData and its Inventory must be non-null, because the handler is subscribed
			// right away.
			serverInventory = backendData.Inventory;
		    this.serverInventory.PropertyChanged += this.OnServerInventoryPropertyChanged;
		}

		#region INotifyPropertyChanged implementation

	    public event PropertyChangedEventHandler PropertyChanged;

	    #endregion

		#region ICountable implementation

	    public virtual int Count
	    {
            // The count is not cached; each read queries the inventory again.
            get { return this.serverInventory.GetCatalogItemCount(this.Id, BackendInventoryItemCountType.Free, BackendInventoryItemCountState.User); }
	    }

		#endregion

	    ~BackendCountable()
        {
            this.serverInventory.PropertyChanged -= this.OnServerInventoryPropertyChanged;
        }

	    private void NotifyPropertyChanged(string propertyName = "")
	    {
	        if (this.PropertyChanged != null)
	        {
	            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
	        }
	    }

	    private void OnServerInventoryPropertyChanged(object sender, PropertyChangedEventArgs e)
	    {
	        // Only inventory changes whose property name equals this Id are relayed; all others
	        // are ignored.
	        if (string.Equals(e.PropertyName, this.Id))
	        {
	            this.NotifyPropertyChanged(PROPERTY_NAME_FOR_COUNT);
	        } 
	    }
	}
}
