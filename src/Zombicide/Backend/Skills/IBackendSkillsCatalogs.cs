/*
 * Declares the skills catalog as an initializable generic catalog of skills.
 */
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Skills
{
    public interface IBackendSkillsCatalogs :
        IBackendCatalogGeneric<ISkill>,
        IInitializable
    {
    }
}
