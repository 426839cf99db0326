/*
 * Walks the chain of required missions back from each passed mission, collects every prerequisite
 * that is not yet passed, and completes those one after another. IsInitialized becomes true only
 * when every completion succeeds. Failures are logged and also reach the caller through the
 * returned promise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RSG;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Normalizers
{
    // Missions a passed mission requires are passed too.
    public class BackendMissionsNormalizer : IInitializable
    {
        private readonly BackendData backendData;

        public BackendMissionsNormalizer(BackendData backendData)
        {
            this.backendData = backendData;
        }

        public bool IsInitialized { get; private set; }

        public IPromise Initialize()
        {
            this.IsInitialized = false;
            IPromise promise;

            if (this.backendData == null || this.backendData.Missions == null)
            {
                promise = Promise.Rejected(new InvalidOperationException("DB is not defined"));
            }
            else
            {
                // A list keeps the order in which missions are found, so completions run in walk
                // order, and the Contains check keeps duplicates out when chains share a
                // prerequisite.
                var notPassed = new List<IBackendMission>();
                foreach (IBackendMission mission in ((IBackendCatalogGeneric<IBackendMission>)this.backendData.Missions).Values.Where(mission => mission.IsMissionPassed))
                {
                    // The visited set ends the walk if the requirements loop back; for example, if
                    // A needs B and B needs A, the walk stops at A.
                    var visited = new HashSet<IBackendMission> { mission };
                    IBackendMission required = mission.StaticInfo != null ? mission.StaticInfo.RequiredMission : null;
                    // Missions that are already passed are still walked through, so an unpassed
                    // mission further back in the chain is still found.
                    while (required != null && visited.Add(required))
                    {
                        if (!required.IsMissionPassed && !notPassed.Contains(required))
                        {
                            notPassed.Add(required);
                        }
                        required = required.StaticInfo != null ? required.StaticInfo.RequiredMission : null;
                    }
                }

                // Each completion starts only after the previous one resolves, and one rejection
                // rejects the whole sequence. An empty list resolves at once.
                promise = Promise.Sequence(notPassed.Select(mission => (Func<IPromise>)(() => mission.CompleteMission().Then(r => Promise.Resolved()))));
            }

            promise.Then(() =>
            {
                this.IsInitialized = true;
            }, e =>
            {
                Debug.LogError(string.Format("[DB][Normalizers][Missions] Normalizing failed with Error = {0}", e));
            });
            return promise;
        }
    }
}
