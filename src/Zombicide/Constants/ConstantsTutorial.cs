/*
 * Tutorial defaults: the default character id and the file and key for step states.
 */
namespace Selrolor.Zombicide.Constants
{
	public static class ConstantsTutorial
	{
		public const string DEFAULT_CHARACTER_ID = "ch_doug";

		public const string STORAGE_FILE = @"Tutorial";
		public const string KEY_FOR_STEPS_STATES = @"steps_states";
	}
}
