/*
 * Keys for reading a parameters property: PROPERTY_KEY_FOR_PARAMETERS names the container, and
 * each PARAMETER_KEY constant names one entry inside it.
 */
namespace Selrolor.Zombicide.Constants
{
	public static class ConstantsParameters
	{
		public const string PROPERTY_KEY_FOR_PARAMETERS = @"parameters";

		/// <summary>
		/// Characters progress, mission settings and team each have a matching override_ key, while
		/// the disable_ keys and drop_autosave name single switches.
		/// </summary>
		public const string PARAMETER_KEY_FOR_CHARACTERS_PROGRESS = @"characters_progress";
		public const string PARAMETER_KEY_FOR_DISABLE_MISSIONS_PROGRESS_RESTRICTIONS = @"disable_missions_progress_restrictions";
		public const string PARAMETER_KEY_FOR_DISABLE_REQUIREMENT_SATISFACTION = @"disable_requirement_satisfaction";
		public const string PARAMETER_KEY_FOR_DISABLE_TUTORIAL = @"disable_tutorial";
		public const string PARAMETER_KEY_FOR_DROP_AUTOSAVE = @"drop_autosave";
		public const string PARAMETER_KEY_FOR_MISSION_SETTINGS = @"mission_settings";
		public const string PARAMETER_KEY_FOR_OVERRIDE_CHARACTERS_PROGRESS = @"override_characters_progress";
		public const string PARAMETER_KEY_FOR_OVERRIDE_MISSION_SETTINGS = @"override_mission_settings";
		public const string PARAMETER_KEY_FOR_OVERRIDE_TEAM = @"override_team";
		public const string PARAMETER_KEY_FOR_TEAM = @"team";
	}
}
