/*
 * Unity component that copies its inspector-set fields into the static Settings, then initializes
 * logging and JSON conversion when the object awakes. It also exposes the service singletons and
 * pending requests through one object. During Update it periodically clears finished requests from
 * RequestRegistry, and it aborts every registered request when the application quits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Belvinia.Request;
using Belvinia.Services;
using BestHTTP;

namespace Belvinia
{
    public class Controller : MonoBehaviour
    {
        /// <summary>
        /// Selects which per-instance entry in the Settings dictionaries Init writes the
        /// application ID and URLs to.
        /// </summary>
        public ServerInstanceTypes CurrentServerInstanceType;
        public string ServerUrl = "https://localhost";
        public string FallbackServerUrl = "https://localhost";
        public string ServerApplicationID = "00000000000000000000000000000000";
        public string APIVersion = "2.5.7";
        public int GameVersion = 1;
        public bool IsLogEnabled;
        public bool IsLogPersisted;
        /// <summary>
        /// Copied to Settings.UseAutomaticSessionRenewal in Init.
        /// </summary>
        public bool UseAutomaticSessionRenewall;
        /// <summary>
        /// When non-empty, this is parsed as a Uri and installed as the global BestHTTP proxy, so
        /// an invalid value makes the Uri constructor throw during Init.
        /// </summary>
        public string Proxy;

        public IAccountsService Accounts { get { return AccountsService.Instance; } }
        public IAchievementsService Achievements { get { return AchievementsService.Instance; } }
        public IApplicationStatesService ApplicationStates { get { return ApplicationStatesService.Instance; } }
        public ILeaderboardsService Leaderboards { get { return LeaderboardsService.Instance; } }
        public IMessagesService Messages { get { return MessagesService.Instance; } }
        public IOAuthService OAuth { get { return OAuthService.Instance; } }
        public IProfilesService Profiles { get { return ProfilesService.Instance; } }
        public IRelationsService Relations { get { return RelationsService.Instance; } }
        public IResourcesService Resources { get { return ResourcesService.Instance; } }
        public IScoresService Scores { get { return ScoresService.Instance; } }
        public ISessionsService Sessions { get { return SessionsService.Instance; } }
        public ITopicsService Topics { get { return TopicsService.Instance; } }
        public IUtilsService Utils { get { return UtilsService.Instance; } }
        public IEnumerable<IRequest> PendingRequests { get { return RequestRegistry.Requests; } }

        protected void Init()
        {
            //Settings
            Settings.CurrentServerInstanceType = CurrentServerInstanceType;
            Settings.ApplicationIDs[Settings.CurrentServerInstanceType] = ServerApplicationID;
            Settings.IsLogEnabled = IsLogEnabled;
            Settings.IsLogPersisted = IsLogPersisted;
            Settings.UseAutomaticSessionRenewal = UseAutomaticSessionRenewall;

            // The Uri constructor throws on a malformed or empty ServerUrl, which stops Init
            // before the logging and JSON setup run.
            Settings.BaseUris[Settings.CurrentServerInstanceType] = new Uri(ServerUrl);
            // An empty fallback leaves any existing fallback entry for this instance untouched.
            if (!string.IsNullOrEmpty(FallbackServerUrl))
                Settings.FallbackUris[Settings.CurrentServerInstanceType] = new Uri(FallbackServerUrl);
            Settings.APIVersion = APIVersion;
            Settings.GameVersion = GameVersion;

            //Http Request Proxy
            if (!string.IsNullOrEmpty(Proxy))
                HTTPManager.Proxy = new HTTPProxy(new Uri(Proxy));

            //Initializations
            Belvinia.Log.Init();

            // This is set before JSONConverter.Init, so the variable is already present when the
            // converter initializes.
            Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

            Belvinia.JSONConverter.Init();

            Belvinia.Log.Debug("Playlive Controller initialized");
        }

        void Awake()
        {
            Init();
        }

        void Update()
        {
            // Runs on frames 0, 60, 120 and so on, which at 60 frames per second is about once a
            // second.
            if (Time.frameCount % 60 == 0)
            {
                RequestRegistry.ClearFinished();
            }
        }

        void OnApplicationQuit()
        {
            AbortAllRequests();
        }

        public void AbortAllRequests()
        {
            RequestRegistry.AbortAll();
        }
    }
}
