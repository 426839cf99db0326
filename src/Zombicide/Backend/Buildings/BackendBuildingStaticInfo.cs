/*
 * Reads a building's fixed data. The base entity supplies Id and Properties from the source, and
 * these are used to look up the building and group constants by Id. The description comes from the
 * loc_description property.
 */
using System.Collections.Generic;

using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend.Buildings
{
    public class BackendBuildingStaticInfo : BackendEntity, IBackendBuildingStaticInfo {

        private const string PROPERTY_KEY_FOR_DESCRIPTION = "loc_description";

        public ConstantsBuildings.Building Building { get; private set; }
        public string Description { get; private set; }
        public ConstantsBuildings.Group Group { get; private set; }

        public BackendBuildingStaticInfo(System.Collections.Generic.IDictionary<string, object> source)
        : base(source)
        {
            Building = ConstantsBuildings.GetBuildingById(Id);
            Description = BackendHelpers.GetStringSafely (Properties, PROPERTY_KEY_FOR_DESCRIPTION);
            Group = ConstantsBuildings.GetGroupById(Id);
        }
    }
}
