/*
 * Builds one mission's in-game rule settings from backend data and the saved session, and exposes
 * them through two settings interfaces. The constructor resolves the mission's chapter, keeps a
 * reference to the mission's static ingame settings, and picks a zombie HP multiplier from the
 * saved scavenge difficulty. Every property from Level onward reads those static settings on each
 * call. The HP multiplier applies only in chapters of the scavenge group.
 */
using System.Linq;

using Selrolor.Zombicide.Backend.Chapters;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.IngameSettings;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.Backend;

namespace Selrolor.Zombicide.Ingame {
    public class BoardGameSettings : IBoardGameSettings, IBackendMissionIngameSettings {
        /// <summary>
        /// A plain public field that starts as false; unlike ResultEnabled below, it is not read
        /// from the mission's settings.
        /// </summary>
        public bool ResultScreenEnabled;

        private readonly IBackendMission _mission;
        private readonly IBackendChapter _chapter;
        private readonly IBackendIngameSettings _backendSettings;

        /// <summary>
        /// Chosen once in the constructor from the saved scavenge difficulty. It is only exposed
        /// through ScavengeZombieHpMultiplier, which ignores it outside scavenge chapters.
        /// </summary>
        private decimal _scavengeZombieHpMultiplier;
        private IBackendMissionIngameSettings _backendMissionSettings;

        public BoardGameSettings(IBackendMission mission, AutoSaveManager saveManager) {            
            var backendData = Singleton<BackendManager>.Instance.Data;
            var savedSessionData = saveManager.GetSavedSessionData();

            // With no saved session the difficulty falls back to normal, so a fresh start uses
            // ScavengeNormalZombieHpMultiplier.
            var scavengeDifficulty = savedSessionData != null ? savedSessionData.scavengeDifficulty : ConstantsDifficulties.Difficulty.normal;
            _mission = mission;
            // Finds the chapter whose key matches the mission's chapter; FirstOrDefault yields
            // null when no key matches. ScavengeZombieHpMultiplier reads this field.
            _chapter = backendData.Chapters.Where(x => x.Key == _mission.StaticInfo.Chapter).Select(x => x.Value).FirstOrDefault();
            _backendMissionSettings = mission.StaticInfo.IngameSettings;

            _backendSettings = backendData.IngameSettings;

            RollResultProvider = new RollResultProvider();
            
            switch (scavengeDifficulty) {
                case ConstantsDifficulties.Difficulty.normal: {
                        _scavengeZombieHpMultiplier = backendData.MainBuildingRelationSettings.ScavengeNormalZombieHpMultiplier;
                        break;
                    }
                case ConstantsDifficulties.Difficulty.hard: {
                        _scavengeZombieHpMultiplier = backendData.MainBuildingRelationSettings.ScavengeHardZombieHpMultiplier;
                        break;
                    }
                case ConstantsDifficulties.Difficulty.nightmare: {
                        _scavengeZombieHpMultiplier = backendData.MainBuildingRelationSettings.ScavengeNightmareZombieHpMultiplier;
                        break;
                    }
                // Any difficulty outside the three handled values leaves zombie HP unscaled.
                default: {
                        _scavengeZombieHpMultiplier = 1;
                        break;
                    }
            }
        }

        /// <summary>
        /// Example: a saved hard difficulty in a chapter of the scavenge group returns
        /// ScavengeHardZombieHpMultiplier; the same save in a chapter of any other group returns 1.
        /// </summary>
        public decimal ScavengeZombieHpMultiplier {
            get { return _chapter.StaticInfo.Group == ConstantsChapters.Group.scavenge ? _scavengeZombieHpMultiplier : 1; }
        }

        public IRollResultProvider RollResultProvider { get; set; }

        /// <summary>
        /// This property and the ones after it come from the mission's own static settings, not
        /// from backendData.IngameSettings.
        /// </summary>
        public string Level { get { return _backendMissionSettings.Level; } }

        public int CharactersCount { get { return _backendMissionSettings.CharactersCount; } }

        public ISpawnDeck SpawnDeck { get { return _backendMissionSettings.SpawnDeck; } }

        public decimal ZombiesMultiplier { get { return _backendMissionSettings.ZombiesMultiplier; } }

        public bool FleeEnabled { get { return _backendMissionSettings.FleeEnabled; } }

        public bool HealthPointsEnabled { get { return _backendMissionSettings.HealthPointsEnabled; } }

        public bool ObjectiveBarEnabled { get { return _backendMissionSettings.ObjectiveBarEnabled; } }

        public bool ResultEnabled { get { return _backendMissionSettings.ResultEnabled; } }

        public bool MakeNoiseAllowed { get { return _backendMissionSettings.MakeNoiseAllowed; } }

        public bool SearchAllowed { get { return _backendMissionSettings.SearchAllowed; } }

        public bool OpenDoorAllowed { get { return _backendMissionSettings.OpenDoorAllowed; } }

        public bool CombatAllowed { get { return _backendMissionSettings.CombatAllowed; } }

        public bool MoveAllowed { get { return _backendMissionSettings.MoveAllowed; } }

        public int LvlYellow { get { return _backendMissionSettings.LvlYellow; } }

        public int LvlOrange { get { return _backendMissionSettings.LvlOrange; } }

        public int LvlRed { get { return _backendMissionSettings.LvlRed; } }
    }
}
