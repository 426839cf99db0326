/*
 * Localization defaults: the default language name and the asset and file names that hold
 * translations.
 */
namespace Selrolor.Zombicide.Constants
{
	public static class ConstantsLocalization
	{
		public const string DEFAULT_LANGUAGE = @"english";

		public const string ASSET_WITH_LOCALIZATIONS = @"Localization";

		public const string FILE_WITH_LOCALIZATIONS = @"zc_localization";
	}
}
