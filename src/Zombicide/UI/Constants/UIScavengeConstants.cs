/*
 * Holds the localization keys for the normal, hard and nightmare scavenge difficulty labels.
 */
namespace Selrolor.Zombicide.UI.Constants
{
	public class UIScavengeConstants
	{
		public const string LOC_ID_FOR_DIFFICULTY_NORMAL = "lo_og_scavenge_dificulty_normal";
		public const string LOC_ID_FOR_DIFFICULTY_HARD = "lo_og_scavenge_dificulty_hard";
		public const string LOC_ID_FOR_DIFFICULTY_NIGHTMARE = "lo_og_scavenge_dificulty_nightmare";
	}
}
