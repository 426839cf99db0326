/*
 * Identifier strings for Zenject bindings, grouped into prefab IDs and scene object IDs.
 */
namespace Selrolor.Zombicide.UI.Constants
{
    /// <summary>
    /// Zenject resolves an ID-bound injection only when the requested ID string equals the one
    /// given at binding.
    /// </summary>
    public static class UIZenjectConstants
    {
        // prefabs
        public const string ZENJECT_CHARACTERS_GACHA_REWARDS_ID = "characters_gachas_rewards";
        public const string ZENJECT_PURCHASES_LIST_ID = "ui_purchases_list";

        // objects
        public const string ZENJECT_CANVAS_RECT_ID = "ui_canvas";
        public const string ZENJECT_GAME_LOADING_RECT_ID = "ui_loading_screen";
        public const string ZENJECT_PLAYER_BAR_ID = "ui_player_bar";
        public const string ZENJECT_CAMP_TRANSFORM_ID = "camp_object_transform";
    }
}
