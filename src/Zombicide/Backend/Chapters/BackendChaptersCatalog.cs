/*
 * Loads chapters from the db_chapters spreadsheet into a list sorted by chapter id and answers
 * grouping and completion queries over them. Initialize must run before the queries return
 * anything; it clears the list and builds one BackendChapter per row. Each chapter pulls its
 * missions from backendData while being built, so the missions catalog must already be filled when
 * Initialize runs. Only story chapters feed the mission list used by the completion check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Loading.Spreadsheets;
using RSG;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Chapters
{
    public class BackendChaptersCatalog : BackendCatalog<IBackendChapter>, IBackendChaptersCatalog
    {
        private const string FILE_LABEL_FOR_SPREADSHEET = "db_chapters";

        private readonly BackendData backendData;
        /// <summary>
        /// Keyed by chapter id, so iteration over Values is in id order before any LINQ ordering is
        /// applied.
        /// </summary>
        private readonly SortedList<string, IBackendChapter> items = new SortedList<string, IBackendChapter>();

        public BackendChaptersCatalog(BackendData backendData)
        {
            this.backendData = backendData;
        }

        protected override SortedList<string, IBackendChapter> GetItems()
        {
            return this.items;
        }

        public IEnumerable<IBackendChapter> GetChaptersOfGroup(IBackendChapter chapter)
        {
            // Finds the chapters sharing group, number and related character with the given one,
            // which includes that chapter itself, ordered by difficulty level since the numbers
            // are all equal.
            return (from c in this.items.Values
                    where c.StaticInfo.Group == chapter.StaticInfo.Group
                    where c.StaticInfo.Number == chapter.StaticInfo.Number
                    where c.StaticInfo.RelatedCharacter == chapter.StaticInfo.RelatedCharacter
                    orderby c.StaticInfo.Number, c.StaticInfo.DifficultyLevel
                    select c);
        }

        public IEnumerable<IBackendChapter> GetChaptersOfType(ConstantsChapters.Group type)
        {
            // Sorts by related character id first, and a chapter without one gets a null key,
            // which the default string ordering puts before any id; ties are broken by number,
            // then difficulty level.
            return (from c in this.items.Values
                where c.StaticInfo.Group == type
                orderby c.StaticInfo.RelatedCharacter != null ? (string) c.StaticInfo.RelatedCharacter.Id : null, c.StaticInfo.Number, c.StaticInfo.DifficultyLevel
                select c);
        }
        
        public IEnumerable<IBackendMission> GetAllMissions()
        {
            List<IBackendMission> allMissions = new List<IBackendMission>();
            // Only story-group chapters are included, in GetChaptersOfType order, so missions of
            // other groups never affect AreAllMissionsCompleted.
            foreach (var chapter in GetChaptersOfType(ConstantsChapters.Group.story))
            {
                allMissions.AddRange(chapter.Missions);
            }

            return allMissions;
        }

        public bool AreAllMissionsCompleted()
        {
            foreach (IBackendMission mission in GetAllMissions())
            {
                if (!mission.IsMissionPassed)
                {
                    return false;
                }
            }
            // With no story missions at all this returns true.
            return true;
        }

        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Load errors are turned into a rejected promise instead of being thrown; the same promise
        /// is returned, and IsInitialized becomes true only on success.
        /// </summary>
        public IPromise Initialize()
        {
            IPromise promise = null;
            IEnumerable<IDictionary<string, object>> dictionaries = null;

            IsInitialized = false;
            // Clearing first means a failed reload leaves the catalog empty and uninitialized.
            this.items.Clear();

            if (promise == null && this.backendData == null)
            {
                promise = RSG.Promise.Rejected(new InvalidOperationException("DB is not defined"));
            }

            if (promise == null)
            {
                try
                {
                    dictionaries = SpreadsheetsHelper.LoadDictionariesSpreadsheet(FILE_LABEL_FOR_SPREADSHEET);
                }
                catch (Exception e)
                {
                    promise = RSG.Promise.Rejected(e);
                }
            }

            if (promise == null)
            {
                foreach (IDictionary<string, object> source in dictionaries)
                {
                    BackendChapter item = new BackendChapter(source, this, this.backendData);
                    // A duplicate chapter id makes Add throw out of Initialize, leaving earlier
                    // rows loaded and IsInitialized false.
                    this.items.Add(item.Id, item);
                }
                promise = RSG.Promise.Resolved();
            }
            // The promise is already settled here, so with RSG promises the callback runs at once
            // and IsInitialized is true by the time Initialize returns on success.
            promise.Then(() =>
            {
                this.IsInitialized = true;
            }, (Exception e) =>
            {
                Debug.LogError($"[DB][Chapters] Loading of {this} failed with Error = {e}");
            });

            return promise;
        }

        public override string ToString()
        {
            return backendData != null && backendData.Resources != null ? backendData.Resources.ToString() : "{}";
        }
    }
}
