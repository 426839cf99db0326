using System.Collections.Generic;
using Selrolor.Jaldator.Backend.Catalogs;
using Selrolor.Jaldator.Backend.Missions;
using Selrolor.Jaldator.Constants;

namespace Selrolor.Jaldator.Backend.Chapters
{
    public interface IBackendChaptersCatalog : IBackendCatalog<IBackendChapter>, IBackendCatalogGeneric<IBackendChapter>
    {
        IEnumerable<IBackendChapter> GetChaptersOfGroup(IBackendChapter chapter);
        IEnumerable<IBackendChapter> GetChaptersOfType(ConstantsChapters.Group type);
        IEnumerable<IBackendMission> GetAllMissions();
        bool AreAllMissionsCompleted();
    }
}
