/*
 * Builds an inventory resource from a loosely typed metadata dictionary by reading its content,
 * id, label, type, properties and optional created and updated stamps. ToDictionary writes the
 * resource back out and adds Content. Subclasses supply MetadataKey and fill in any fields that
 * are still null after this constructor runs.
 */
using System;
using System.Collections.Generic;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Inventories
{

    public abstract class BackendInventoryBaseResource : BaseResource, IBackendInventoryBaseResource
    {
        public abstract string MetadataKey { get; }

        IDictionary<string, object> IBackendInventoryBaseResource.Properties	{ get { return this.Properties; } }

        string IId.Id								                            { get { return this.Id; } }

        /// <summary>
        /// metadata may be null. After construction, Content and Properties are never null because
        /// a failed lookup falls back to a new empty dictionary. Id, Label and Type can stay null,
        /// and subclass constructors fill those in.
        /// </summary>
        public BackendInventoryBaseResource(IBackendInventory inventory, IDictionary<string, object> metadata = null)
		{
			Inventory   = inventory;
			Content     = BackendHelpers.GetDictionarySafely(metadata, ResourceFields.Content.Value)     ?? new Dictionary<string, object>();
			Id		    = BackendHelpers.GetStringSafely    (metadata, ResourceFields.Id.Value);
			Label		= BackendHelpers.GetStringSafely    (metadata, ResourceFields.Label.Value);
			Type		= BackendHelpers.GetStringSafely    (metadata, ResourceFields.Type.Value);
            Properties  = BackendHelpers.GetDictionarySafely(metadata, ResourceFields.Properties.Value) ?? new Dictionary<string, object>();

            // The timestamps are parsed only when their key is present, so absent stamps keep
            // whatever value BaseResource gives them.
            if(     metadata != null
                &&  metadata.ContainsKey(ResourceFields.Created.Value)
                )
            {
                Created = BackendHelpers.ConvertToDateTime( BackendHelpers.GetStringSafely(   metadata, ResourceFields.Created.Value)  );
            }

            if(     metadata != null
                &&  metadata.ContainsKey(ResourceFields.Updated.Value)
                )
            {
                Updated = BackendHelpers.ConvertToDateTime( BackendHelpers.GetStringSafely(   metadata, ResourceFields.Updated.Value)  );
            }
        }

		#region IDictConvertable
		public override IDictionary<string, object> ToDictionary()
		{
			IDictionary<string, object> result = base.ToDictionary();

			// An empty Content adds no key at all. Otherwise the stored value is passed through
			// BackendInventory.CloneObject rather than being the live dictionary.
			if( !BackendHelpers.IsNullOrEmpty( Content ) )
			{
				result[ ResourceFields.Content.Value ] = BackendInventory.CloneObject( Content );
			}

			return result;
		}
		#endregion

		/// <summary>
		/// The doubled braces are literal braces and the label comes first. With Id "a1" and Label
		/// "sword" the result is "{sword|a1}". Without a label it is "{a1}".
		/// </summary>
		public override string ToString()
		{
			return	string.IsNullOrEmpty( Label )
				? 	string.Format("{{{0}}}",	    Id) 
				:	string.Format("{{{1}|{0}}}",	Id, Label);
		}

		public IDictionary<string, object> Content { get; set; }

		public IBackendInventory Inventory { get; set; }
	}

}
