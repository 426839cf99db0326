using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Skills
{
    /// <summary>
    /// Catalog of the skills (of the abilities' levels) by id.
    /// </summary>
    public interface IBackendSkillsCatalogs :
        IBackendCatalogGeneric<ISkill>,
        IInitializable
    {
    }
}
