using Selrolor;

namespace Selrolor.Zombicide
{
    /// <summary>
    /// Values are grouped by tens per trigger kind, and default(TutorialTrigger) is ingame_start.
    /// custom_trigger is int.MaxValue (2147483647) and no_trigger is one less, so neither collides
    /// with the small group values.
    /// </summary>
    public enum TutorialTrigger
    {
        //At start
        ingame_start = 0,

        //While action performed
        combat_performed = 1,
        move_performed = 2,
        search_performed = 3,
        open_door_performed = 4,
        make_moise_performed = 5,
        collect_performed = 6,

        //When available
        combat_possible = 11,
        move_possible = 12,
        search_possible = 13,
        open_door_possible = 14,
        collect_possible = 15,

        //On ingame events
        door_in_any_survivor_zone = 21,
        objective_in_any_survivor_zone = 22,
        zombie_in_any_survivor_zone = 23,

        //On mission event
        first_mission_goal_achived = 31,
        second_mission_goal_achived = 32,
        third_mission_goal_achived = 33,

        //On level event
        character_on_new_level = 35,
        new_level_interstitial_showed = 36,

        //custom
        combat_started = 41,

        //On user event
        screen_clicked = 100,
        target_ui_clicked = 101,
        step_disabled = 102,
        step_enabled = 103,

        //At dialog
        dialog_hided = 201,

        //In case of unsupported trigger
        no_trigger = int.MaxValue - 1,

        //Use for free custom task
        custom_trigger = int.MaxValue
    }
}
