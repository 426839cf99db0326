/*
 * Reads and updates achievement progress. Each operation has one overload with an explicit profile
 * ID and one without, and an IProfilesService is attached. Update puts its error callback before
 * its success callback.
 */
using Belvinia.Entities;
using System;

namespace Belvinia.Services
{
    public interface IAchievementsService : IService, ICommunicationModule
    {
        IProfilesService ProfilesService { get; set; }

        void Get(Action<AchievementProgress> callback, Action<Exception> errorCallback = null);

        void Get(string profileID, Action<AchievementProgress> callback, Action<Exception> errorCallback = null);

        void Update(AchievementProgress.ProgressCollection progress, Action<Exception> errorCallback = null, Action callback = null);

        void Update(string profileID, AchievementProgress.ProgressCollection progress, Action<Exception> errorCallback = null, Action callback = null);
    }
}
