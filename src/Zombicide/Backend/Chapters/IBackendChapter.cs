/*
 * Chapter entries of the chapters catalog: each chapter holds its missions and a passed flag,
 * while fixed data such as number, difficulty, group and related character sit in a separate
 * static-info object.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend.Chapters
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
