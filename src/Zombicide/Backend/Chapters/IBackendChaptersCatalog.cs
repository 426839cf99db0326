/*
 * Chapters catalog that is both a typed catalog and a string-keyed generic catalog of chapters,
 * and adds group filters plus queries that span the missions of all chapters.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend.Chapters
{
    public interface IBackendChaptersCatalog : IBackendCatalog<IBackendChapter>, IBackendCatalogGeneric<IBackendChapter>
    {
        IEnumerable<IBackendChapter> GetChaptersOfGroup(IBackendChapter chapter);
        IEnumerable<IBackendChapter> GetChaptersOfType(ConstantsChapters.Group type);
        IEnumerable<IBackendMission> GetAllMissions();
        bool AreAllMissionsCompleted();
    }
}
