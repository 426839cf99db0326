/*
 * Asset path format; formatting it with "items" gives "DB/items".
 */
namespace Selrolor.Zombicide.Constants
{
	public static class ConstantsSpreadsheets
	{
		public const string ASSET_PATH_FORMAT = "DB/{0}";
	}
}
