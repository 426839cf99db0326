/*
 * Base for catalogs that raise PropertyChanged when an item changes: a subclass subscribes
 * OnItemPropertyChanged to its items, and it forwards the event with the changed item's id as the
 * property name.
 */
using System.ComponentModel;

namespace Selrolor.Zombicide.Backend.Catalogs
{
    public abstract class BackendReactiveCatalog<TItem> : BackendCatalog<TItem>, IBackendReactiveCatalog<TItem> where TItem : IBackendCatalogItem
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected BackendReactiveCatalog()
        {
        }

        protected void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName ));
            }
        }

        protected void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var item = sender as IBackendCatalogItem;
            // A null sender gives a null property name, which PropertyChanged listeners treat as a
            // change of unspecified properties.
            NotifyPropertyChanged(sender != null ? ((Types.IId) item).Id : null);
        }
    }
}
