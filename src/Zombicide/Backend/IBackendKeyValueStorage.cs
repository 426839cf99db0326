/*
 * Declares key-value storage abstractions. A generic storage has properties, an ID and an entity
 * identity, and can update its properties. A catalog of storages can add new storages from a
 * creation record.
 */
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;
using RSG;
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend 
{
    /// <summary>
    /// Creation record holding a label, a template label and the initial properties.
    /// </summary>
    public struct BackendKeyValueStorageCreation
    {
        public string Label;
        public string TemplateLabel;
        public IDictionary<string, object> Properties;
    }
    
    public interface IBackendKeyValueStorageCatalog<TItem> : 
        IBackendCatalog<TItem> where TItem : IBackendKeyValueStorage
    {
        /// <summary>
        /// Resolves with the newly added storage.
        /// </summary>
        IPromise<IBackendKeyValueStorage> AddStorage(BackendKeyValueStorageCreation storageCreation);
    }
    
    public interface IBackendKeyValueStorageGeneric : 
        IProperties, IId, IEntity 
    {
        /// <summary>
        /// Sets the given properties; removed optionally names keys to take out in the same update.
        /// </summary>
        IPromise UpdateProperties(IDictionary<string, object> properties, IEnumerable<string> removed = null);
    }

    /// <summary>
    /// A key-value storage that is an item of a catalog of storages.
    /// </summary>
    public interface IBackendKeyValueStorage :
        IBackendKeyValueStorageGeneric, IBackendCatalogItem
    {
    }
}
