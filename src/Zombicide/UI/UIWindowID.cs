/*
 * Window identifiers. All values are implicit except mission_list, which is set to 16, so value 15
 * is never used.
 */
namespace Selrolor.Zombicide.UI
{
    public enum UIWindowID
    {
        building_profile,

        camp,

        character_profile,

        character_weapon_selection,

        character_gacha_list,

        character_gacha_reward,

        character_list,

        hospital,

        login,

        map_selection,

        mission_flee,

        mission_profile,

        mission_team_selection,

        mission_result,

        mission_reward,

        /// <summary>
        /// mission_reward is 14, so fixing this at 16 skips 15. If two members are inserted
        /// anywhere above, mission_reward becomes 16 and shares its value with mission_list.
        /// </summary>
        mission_list = 16,

        shop,

        settings,

        traiding_check,

        weapon_profile,

        weapon_inventory,

        currency_bar,

        player_bar,

        scavenge_list,

        warning_bar,

        trading_scrap_weapon_confirm,

        mission_no_result,

        character_description,

        quit_game,

        player_level_up,

        weapon_level_up,

        weapon_info_bubble,

        mission_reward_warning_bar,

        promopack,

        playreal_reward,

        achievements,

        daily_rewards_trial,

        daily_rewards,
        
        ingame_settings,

        tales_character_list,

        tales_mission_list,

        landing_page,

        mission_search_results,
        
        new_game,
        
        confirm_bunle,
        
        bundle_unlock,
        
        survivor_rescued,
        
        confirm_reset_data,

        info,
        
        /// <summary>
        /// The last member, 50: shop is 17, and each member after it adds one.
        /// </summary>
        credits
    }
}
