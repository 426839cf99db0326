/*
 * A catalog item describing an unlocking level: its type, the mission it relates to, and whether
 * it is currently available.
 */
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend.UnlockingLevels
{
	public interface IBackendUnlockingLevel : IBackendCatalogItem<IBackendUnlockingLevelsCatalog>
	{
		ConstantsUnlockingLevels.Type Type { get; }
		IBackendMission RelatedMission { get; }
        bool IsAvailable { get; }
	}
}
