/*
 * Holds, in one mutable object, references to the backend's catalogs, player profile, inventory,
 * storages and settings that the rest of the game reads. The class has no constructor and no
 * logic: each member is an auto-property with a public setter, so whoever creates the instance
 * must assign every part it needs, and the interface-typed properties read as null until then.
 * Nothing here checks that the parts agree with one another or enforces any order of assignment.
 */
using Selrolor.Playlive;
using Selrolor.Playlive.IO;
using Selrolor.Zombicide.Backend.Abilities;
using Selrolor.Zombicide.Backend.Achivements;
using Selrolor.Zombicide.Backend.AutoSaves;
using Selrolor.Zombicide.Backend.Buildings;
using Selrolor.Zombicide.Backend.Chapters;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.CharactersBundles;
using Selrolor.Zombicide.Backend.Classes;
using Selrolor.Zombicide.Backend.Currencies;
using Selrolor.Zombicide.Backend.Dialogues;
using Selrolor.Zombicide.Backend.Gachas;
using Selrolor.Zombicide.Backend.Hospitals;
using Selrolor.Zombicide.Backend.IngameSettings;
using Selrolor.Zombicide.Backend.IngameSpeeches;
using Selrolor.Zombicide.Backend.MainBuildingRelations;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.PeriodicRewards;
using Selrolor.Zombicide.Backend.Profiles;
using Selrolor.Zombicide.Backend.Rarities;
using Selrolor.Zombicide.Backend.Relations;
using Selrolor.Zombicide.Backend.Resources;
using Selrolor.Zombicide.Backend.Scavenge;
using Selrolor.Zombicide.Backend.Search;
using Selrolor.Zombicide.Backend.Skills;
using Selrolor.Zombicide.Backend.SpawnDecks;
using Selrolor.Zombicide.Backend.Storages;
using Selrolor.Zombicide.Backend.Teams;
using Selrolor.Zombicide.Backend.Times;
using Selrolor.Zombicide.Backend.Tutorials;
using Selrolor.Zombicide.Backend.UI;
using Selrolor.Zombicide.Backend.UnlockingLevels;
using Selrolor.Zombicide.Backend.Weapons;
using Selrolor.Zombicide.Purchases;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.Purchases;
using IResource = Selrolor.Playlive.IResource;

namespace Selrolor.Zombicide.Backend
{
    /// <summary>
    /// Sealed, so the set of parts can only grow by editing this class, not by deriving from it.
    /// </summary>
    public sealed class BackendData
    {
        #region Properties

        /// <summary>
        /// Typed as a concrete manager class rather than an interface, unlike most members here.
        /// </summary>
        public IAPManager IAP { get; set; }

        public BackendInventory Inventory { get; set; }

        public IBackendProfilesCatalog Profiles { get; set; }

        /// <summary>
        /// A single profile held apart from the Profiles catalog; this class does not link the two,
        /// so keeping them in step falls to the code that sets them.
        /// </summary>
        public IBackendProfile PlayerProfile { get; set; }

        public IBackendRelationsCatalog Relations { get; set; }

        public IBackendResourcesCatalog Resources { get; set; }

        public IBackendStorages Storages { get; set; }

        #endregion

        #region Profile resources

        /// <summary>
        /// Members from here to the end of the region are grouped as per-profile data; the region
        /// is only a grouping and changes no behaviour.
        /// </summary>
        public IBackendAbilitiesCatalog Abilities { get; set; }

        public IBackendAchievementGroupsCatalog Achievements { get; set; }

        public IBackendAutoSave AutoSave { get; set; }

        public IBackendBuildingsCatalog Buildings { get; set; }

        public IBackendChaptersCatalog Chapters { get; set; }

        public IBackendCharactersCatalog Characters { get; set; }

        public IBackendCharactersBundlesCatalog CharactersBundles { get; set; }

        public IBackendClassesCatalog Classes { get; set; }

        public IBackendCurrenciesCatalog Currencies { get; set; }

        public IBackendDialoguesCatalog Dialogues { get; set; }

        public IBackendGachasCatalog Gachas { get; set; }

        public IBackendHospital Hospital { get; set; }

        public IBackendIngameSettings IngameSettings { get; set; }

        public IBackendIngameSpeeches IngameSpeeches { get; set; }

        public IBackendMainBuildingRelationSettings MainBuildingRelationSettings { get; set; }

        public IBackendMissionsCatalog Missions { get; set; }

        public IBackendPeriodicRewardsCatalog PeriodicReward { get; set; }

        /// <summary>
        /// Typed as IPlayer from the Playlive library rather than as a Backend interface like its
        /// neighbours.
        /// </summary>
        public IPlayer Player { get; set; }

        public IBackendPurchasesCatalog Purchases { get; set; }

        public IBackendRaritiesCatalog Rarities { get; set; }

        public IBackendScavenge Scavenge { get; set; }

        public IBackendSearchResultsCatalog SearchResults { get; set; }

        public IBackendSkillsCatalogs Skills { get; set; }

        public IBackendSpawnDecksCatalog SpawnDecks { get; set; }

        public IBackendTeam Team { get; set; }

        public IBackendTime Time { get; set; }

        public IBackendTutorial Tutorial { get; set; }

        public IBackendUILayoutPromopacksCatalog UILayoutPromopacks { get; set; }

        public IBackendUnlockingLevelsCatalog UnlockingLevels { get; set; }

        public IBackendWeaponsCatalog Weapons { get; set; }

        #endregion

        #region Global resources

        /// <summary>
        /// Grouped as global rather than per-profile data; like every other member it is a plain
        /// settable property with no default value.
        /// </summary>
        public IBackendCameraSettings CameraSettings { get; set; }

        #endregion
    }
}
