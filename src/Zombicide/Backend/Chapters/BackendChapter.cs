/*
 * Builds one chapter from its source row and collects, from every mission in the backend data,
 * those whose static info names this chapter's id. The missions are ordered by the number after
 * the last underscore in their ids. A chapter counts as passed only when it has missions and every
 * one of them is passed.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Chapters
{
    public class BackendChapter : BackendCatalogItem<IBackendChaptersCatalog>, IBackendChapter
    {
        private readonly Inventories.IBackendInventory inventory;

        public BackendChapter(IDictionary<string, object> source, IBackendChaptersCatalog parent, BackendData backendData) : base(source, parent)
        {
            // A null source is stored as an empty dictionary so Properties is never null.
            Properties = source != null ? source : new Dictionary<string, object>();

            var missions = new List<IBackendMission>();
   
            var sm = ((IBackendCatalogGeneric<IBackendMission>) backendData.Missions).Values;

            foreach (var mission in sm)
            {
                if (mission.StaticInfo.Chapter == Id)
                {
                    missions.Add(mission);
                }
            }   
            
            // Compares numerically, so an id ending in _10 sorts after one ending in _2; an id
            // without a parseable number compares as 0, because TryParse sets the output to 0 on
            // failure.
            missions.Sort(delegate(IBackendMission x, IBackendMission y)
            {
                int xn = -1;
                int.TryParse(BackendHelpers.GetLastPartOfString(((IId)x).Id, "_"), out xn);
                
                int yn = -1;
                int.TryParse(BackendHelpers.GetLastPartOfString(((IId)y).Id, "_"), out yn);

                if (xn > yn)
                {
                    return 1;
                }

                if (xn < yn)
                {
                    return -1;
                }

                return 0;
            });
            
            Missions = missions;
            StaticInfo = new BackendChapterStaticInfo(source, backendData);
        }
        
        
        public bool IsChapterPassed
        {
            get
            {
                foreach (var IBackendMission in Missions)
                {
                    if (!(IBackendMission).IsMissionPassed)
                    {
                        return false;
                    }
                }
                // Reached only when no mission failed; an empty list returns false, so a chapter
                // without missions is never passed.
                return Missions.Count > 0;
            }
        }

        public IList<IBackendMission> Missions { get; private set; }

        public IBackendChapterStaticInfo StaticInfo { get; private set; }


        public IDictionary<string, object> Properties { get; private set; }
    }
}
