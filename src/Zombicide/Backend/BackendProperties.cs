/*
 * Exposes a server resource's property dictionary as IProperties, sharing that dictionary
 * reference rather than copying it.
 */
using System.Collections.Generic;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend
{
    public class BackendProperties : IProperties
    {
        public IDictionary<string, object> Properties { get; protected set; }

        public BackendProperties(BaseResource serverItem)
        {
            Properties = serverItem.Properties;
        }
    }
}
