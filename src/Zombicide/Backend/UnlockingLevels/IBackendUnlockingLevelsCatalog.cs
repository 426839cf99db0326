/*
 * Catalog of unlocking levels that can answer availability by level type.
 */
using Selrolor.Zombicide.Backend.Catalogs;
using static Selrolor.Zombicide.Constants.ConstantsUnlockingLevels;

namespace Selrolor.Zombicide.Backend.UnlockingLevels
{
	public interface IBackendUnlockingLevelsCatalog : IBackendCatalog<IBackendUnlockingLevel>
	{
        /// <summary>
        /// Type here comes from the static import of ConstantsUnlockingLevels, so it is the
        /// unlocking-level type and not System.Type.
        /// </summary>
        bool IsUnlockingLevelAvailable(Type unlockingLevelType);
	}
}
