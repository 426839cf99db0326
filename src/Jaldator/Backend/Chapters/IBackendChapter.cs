using System.Collections.Generic;
using Selrolor.Jaldator.Backend.Catalogs;
using Selrolor.Jaldator.Backend.Missions;
using Selrolor.Jaldator.Backend.Types;
using Selrolor.Jaldator.Constants;

namespace Selrolor.Jaldator.Backend.Chapters
{
    public interface IBackendChapter : IBackendCatalogItem<IBackendChaptersCatalog>, IEntity
    {
        bool IsChapterPassed { get; }
        IList<IBackendMission> Missions { get; }
        IBackendChapterStaticInfo StaticInfo { get; }
    }

    public interface IBackendChapterStaticInfo : IEntity
    {
        int DifficultyLevel { get; }
        int Number { get; }
        ICharacter RelatedCharacter { get; }
        ConstantsChapters.Group Group { get; }
    }
}
