/*
 * Gathers the fixed string keys the backend uses to find its data: names and template labels for
 * profiles and the inventory, labels of data files and configuration resources, prefixes that mark
 * each kind of resource label, field names inside a resource, and mission type values. All but one
 * member are const strings, which C# copies into the call sites of every assembly compiled against
 * them, so changing a value means rebuilding the code that uses it. The one list pairs a profile
 * name with its template label as a storage creation entry.
 */
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.Backend
{
    /// <summary>
    /// Static, with no state besides constants and one readonly array, so it needs no setup before
    /// use.
    /// </summary>
    public static class BackendDataConstants
    {
        #region Constants

        /// <summary>
        /// Most label prefixes below already end in this underscore, so joining such a prefix with
        /// it as well would give a doubled one, e.g. "ch_" + "_" is "ch__".
        /// </summary>
        public const string SEPARATOR = "_";

        /// <summary>
        /// The trailing slash means a name appended directly needs no separator of its own, e.g.
        /// inventory_md/main_inventroy.
        /// </summary>
        public const string INVENTORY_METADATA_PATH = "inventory_md/";

        public const string PROFILE_NAME_FOR_LOCAL_STORAGE = "Profile";

        public const string PROFILE_NAME_FOR_PLAYER_PROFILE = "main_profile";

        public const string PROFILE_TEMPLATE_LABEL_FOR_LOCAL_STORAGE = "local_profile_template";

        public const string PROFILE_TEMPLATE_LABEL_FOR_PLAYER_PROFILE = "main_profile_template";

        /// <summary>
        /// These values act as keys, so they must match the stored data character for character,
        /// spelling included.
        /// </summary>
        public const string INVENTROY_NAME_FOR_PLAYER_INVENTROY = "main_inventroy";

        public const string INVENTROY_TEMPLATE_LABEL_FOR_PLAYER_INVENTROY = "main_inventroy_template";

        /// <summary>
        /// File labels share the db_ prefix, while the configuration labels from
        /// RESOURCE_LABEL_FOR_ABILITY_UNLOCKS_CONFIGURATION onward are PascalCase with no prefix.
        /// </summary>
        public const string FILE_LABEL_FOR_ABILITIES = "db_abilities";

        public const string FILE_LABEL_FOR_BUILDINGS = "db_buildings";

        public const string FILE_LABEL_FOR_CHARACTERS = "db_characters";

        public const string FILE_LABEL_FOR_CHARACTERS_BUNDLES = "db_characters_bundles";

        public const string FILE_LABEL_FOR_CLASSES = "db_classes";

        public const string FILE_LABEL_FOR_DIALOGUES = "db_dialogues";

        public const string FILE_LABEL_FOR_CHAPTERS = "db_chapters";

        public const string FILE_LABEL_FOR_CONFIGURATIONS = "db_configurations";

        public const string FILE_LABEL_FOR_PURCHASES = "db_purchases";

        public const string FILE_LABEL_FOR_RARITIES = "db_rarities";

        public const string FILE_LABEL_FOR_SEARCH = "db_search";

        public const string FILE_LABEL_FOR_CAMERA_SETTINGS = "db_camera";

        public const string FILE_LABEL_FOR_SKILLS = "db_skills";

        public const string FILE_LABEL_FOR_SPAWN_DECKS = "db_spawn_decks";

        public const string FILE_LABEL_FOR_UI_LAYOUT_PROMOPACKS = "db_ui_layout_promopacks";

        public const string FILE_LABEL_FOR_UNLOCKING_LEVELS = "db_unlocking_levels";

        public const string FILE_LABEL_FOR_WEAPONS = "db_weapons";

        public const string FILE_LABEL_FOR_WEAPONS_PRECISSIONS = "db_weapons_precissions";

        public const string RESOURCE_LABEL_FOR_ABILITY_UNLOCKS_CONFIGURATION = "CharacterAbilitiesUnlocks";

        public const string RESOURCE_LABEL_FOR_CHARACTER_RANK_RELATIONS_CONFIGURATION = "CharacterRanksRelations";

        public const string RESOURCE_LABEL_FOR_HOSPITAL_SETTINGS_CONFIGURATION = "Hospital";

        public const string RESOURCE_LABEL_FOR_INGAME_SPEECHES_CONFIGURATION = "IngameSpeeches";

        public const string RESOURCE_LABEL_FOR_PLAYER_LEVELS_CONFIGURATION = "PlayerLevels";

        public const string RESOURCE_LABEL_FOR_RELATION_SETTINGS_CONFIGURATION = "MainBuildingRelations";

        public const string RESOURCE_LABEL_FOR_SCAVENGE_SETTINGS_CONFIGURATION = "ScavengeSettings";

        public const string RESOURCE_LABEL_FOR_UI_GACHA_PALAROIDS_COUNT_SETTINGS_CONFIGURATION = "UIGachaPalaroidsCount";

        public const string RESOURCE_LABEL_FOR_WEAPON_LIMITS_SETTINGS_CONFIGURATION = "WeaponLevelsLimitations";

        public const string RESOURCE_LABEL_FOR_LOCAL_STORAGE_SETTINGS = "LocalProfileSettings";

        public const string RESOURCE_LABEL_FOR_PLAYER_STORAGE_SETTINGS = "MainProfileSettings";

        /// <summary>
        /// Each prefix is two letters plus an underscore, except the achievements one, which is the
        /// two letters alone; no two prefixes share the same letter pair.
        /// </summary>
        public const string RESOURCE_LABEL_PREFIX_FOR_ABILITIES = "ab_";

        public const string RESOURCE_LABEL_PREFIX_FOR_ACHIEVEMENTS = "ac";

        public const string RESOURCE_LABEL_PREFIX_FOR_BUILDINGS = "bu_";

        public const string RESOURCE_LABEL_PREFIX_FOR_BUILDINGS_LEVELS = "bl_";

        public const string RESOURCE_LABEL_PREFIX_FOR_CHAPTERS = "mc_";

        public const string RESOURCE_LABEL_PREFIX_FOR_CHARACTERS = "ch_";

        public const string RESOURCE_LABEL_PREFIX_FOR_CHARACTERS_FREE_CURRENCIES = "cf_";

        public const string RESOURCE_LABEL_PREFIX_FOR_CHARACTERS_GACHA_CURRENCIES = "cc_";

        public const string RESOURCE_LABEL_PREFIX_FOR_CHARACTERS_LEVELS = "cl_";

        public const string RESOURCE_LABEL_PREFIX_FOR_CHARACTERS_RANKS = "cr_";

        public const string RESOURCE_LABEL_PREFIX_FOR_CHARACTERS_UNLOCKS = "cu_";

        public const string RESOURCE_LABEL_PREFIX_FOR_CLASS = "cs_";

        public const string RESOURCE_LABEL_PREFIX_FOR_GACHAS = "gc_";

        public const string RESOURCE_LABEL_PREFIX_FOR_GACHAS_KEYS = "gk_";

        public const string RESOURCE_LABEL_PREFIX_FOR_GACHAS_PACKAGES = "gp_";

        public const string RESOURCE_LABEL_PREFIX_FOR_IAP = "ip_";

        public const string RESOURCE_LABEL_PREFIX_FOR_MISSIONS = "ms_";

        public const string RESOURCE_LABEL_PREFIX_FOR_CURRENCIES = "mn_";

        public const string RESOURCE_LABEL_PREFIX_FOR_PERIODIC_REWARDS = "pr_";

        public const string RESOURCE_LABEL_PREFIX_FOR_RARITY = "rt_";

        public const string RESOURCE_LABEL_PREFIX_FOR_SKILLS = "sk_";

        public const string RESOURCE_LABEL_PREFIX_FOR_SPAWN_DECKS = "sd_";

        public const string RESOURCE_LABEL_PREFIX_FOR_UNLOCKING_LEVELS = "ul_";

        public const string RESOURCE_LABEL_PREFIX_FOR_WEAPONS = "wp_";

        public const string RESOURCE_LABEL_PREFIX_FOR_WEAPONS_KEY = "wk_";

        public const string RESOURCE_LABEL_PREFIX_FOR_WEAPONS_LEVELS = "wl_";

        public const string RESOURCE_LABEL_PREFIX_FOR_WEAPONS_PRECISIONS = "ws_";

        /// <summary>
        /// Lower-case keys inside a resource; RESOURCE_FIELD_NAME_FOR_NAME has the same value as
        /// the private name key in BackendEntity.
        /// </summary>
        public const string RESOURCE_FIELD_NAME_FOR_CLASS = "class";

        public const string RESOURCE_FIELD_NAME_FOR_DATA = "data";

        public const string RESOURCE_FIELD_NAME_FOR_DESCRIPTION = "description";

        public const string RESOURCE_FIELD_NAME_FOR_GROUP = "group";

        public const string RESOURCE_FIELD_NAME_FOR_LABEL = "label";

        public const string RESOURCE_FIELD_NAME_FOR_ITEM_LABEL = "item_label";

        public const string RESOURCE_FIELD_NAME_FOR_NAME = "name";

        public const string RESOURCE_FIELD_NAME_FOR_NUMBER = "number";

        public const string RESOURCE_FIELD_NAME_FOR_MAX_LEVEL = "max_level";

        public const string RESOURCE_FIELD_NAME_FOR_ORDER = "order";

        public const string RESOURCE_FIELD_NAME_FOR_PROPERTIES = "properties";

        public const string RESOURCE_FIELD_NAME_FOR_RARITY = "rarity";

        public const string RESOURCE_FIELD_NAME_FOR_TYPE = "type";

        public const string RESOURCE_FIELD_NAME_FOR_VALUE = "value";

        /// <summary>
        /// Any label that begins with this string also begins with
        /// RESOURCE_LABEL_PREFIX_FOR_PERIODIC_REWARDS, so a plain prefix test cannot separate trial
        /// rewards from other periodic rewards without also checking this longer prefix.
        /// </summary>
        public const string SPECIAL_CASES_RESOURCE_LABEL_PREFIX_FOR_TRIAL_PERIODIC_REWARDS = "pr_trial_";

        /// <summary>
        /// These are the only two mission type values defined here.
        /// </summary>
        public const string MISSION_TYPE_FOR_STORY = "story";

        public const string MISSION_TYPE_FOR_SCAVENG = "scavenge";

        #endregion

        #region Lists

        /// <summary>
        /// static readonly fixes the array reference but not its contents, so code can still
        /// replace an element. It holds one entry pairing the player profile name with its template
        /// label; the local-storage profile constants have no entry here.
        /// </summary>
        public static readonly BackendKeyValueStorageCreation[] KEY_VALUE_STORAGE_CREATIONS_FOR_PROFILES = new BackendKeyValueStorageCreation[]
        {
            new BackendKeyValueStorageCreation
            {
                Label = PROFILE_NAME_FOR_PLAYER_PROFILE,
                TemplateLabel = PROFILE_TEMPLATE_LABEL_FOR_PLAYER_PROFILE
            }
        };

        #endregion
    }
}
