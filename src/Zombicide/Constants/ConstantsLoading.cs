/*
 * Holds the fixed list of loader progress parts and finds one by its reason text. Each part is
 * built once as a static field from a name string, a LoaderProgressPartType and a number, some
 * with a further integer. Handlers look parts up through GetLoaderProgressPartInformation rather
 * than through the fields.
 */
using Selrolor.Zombicide.Loading.Progress;

namespace Selrolor.Zombicide.Constants
{
	public static class ConstantsLoading
	{
		/// <summary>
		/// The first string is what the lookup compares against, so it must match the name a
		/// handler serializes, letter for letter.
		/// </summary>
		public static readonly LoaderProgressPartInformation PART_03_CLEARMEMORY = new LoaderProgressPartInformation("PART_03_CLEARMEMORY", LoaderProgressPartType.Time, 0.5f);
		public static readonly LoaderProgressPartInformation PART_04_INTERNETREACHABILITY = new LoaderProgressPartInformation("PART_04_INTERNETREACHABILITY", LoaderProgressPartType.Time, 1f);
		public static readonly LoaderProgressPartInformation PART_05_MAINTENANCE_DIRECT = new LoaderProgressPartInformation("PART_05_MAINTENANCE_DIRECT", LoaderProgressPartType.Time, 1f);
		public static readonly LoaderProgressPartInformation PART_06_LOGIN = new LoaderProgressPartInformation("PART_06_LOGIN", LoaderProgressPartType.Time, 2f, 2);
		public static readonly LoaderProgressPartInformation PART_07_RESOURCES = new LoaderProgressPartInformation("PART_07_RESOURCES", LoaderProgressPartType.Count, 1f, 2);
		public static readonly LoaderProgressPartInformation PART_08_MAINTENANCE_FILE = new LoaderProgressPartInformation("PART_08_MAINTENANCE_FILE", LoaderProgressPartType.Time, 1f);
		public static readonly LoaderProgressPartInformation PART_09_ASSETBUNDLES = new LoaderProgressPartInformation("PART_09_ASSETBUNDLES", LoaderProgressPartType.Count, 1f, 2);
		public static readonly LoaderProgressPartInformation PART_10_FILES = new LoaderProgressPartInformation("PART_10_FILES", LoaderProgressPartType.Count, 1f, 2);
		public static readonly LoaderProgressPartInformation PART_11_ASSETPACKS = new LoaderProgressPartInformation("PART_11_ASSETPACKS", LoaderProgressPartType.Count, 1f, 2);
		public static readonly LoaderProgressPartInformation PART_12_BACKEND = new LoaderProgressPartInformation("PART_12_BACKEND", LoaderProgressPartType.Count, 1f, 3);
		public static readonly LoaderProgressPartInformation PART_13_STATICDATAMEMORYCLEAR = new LoaderProgressPartInformation("PART_13_STATICDATAMEMORYCLEAR", LoaderProgressPartType.Time, 0.5f);
		public static readonly LoaderProgressPartInformation PART_LOCKER = new LoaderProgressPartInformation("PART_LOCKER", LoaderProgressPartType.Count, 1f);

		/// <summary>
		/// Static initializers run in textual order, so this array must stay below the parts it
		/// lists or it would hold unset values; a part left out of it cannot be found by name.
		/// </summary>
		private static readonly LoaderProgressPartInformation[] PARTS_BY_NAME = new LoaderProgressPartInformation[]
		{
			PART_03_CLEARMEMORY, PART_04_INTERNETREACHABILITY, PART_05_MAINTENANCE_DIRECT, PART_06_LOGIN, PART_07_RESOURCES, PART_08_MAINTENANCE_FILE,
			PART_09_ASSETBUNDLES, PART_10_FILES, PART_11_ASSETPACKS, PART_12_BACKEND, PART_13_STATICDATAMEMORYCLEAR, PART_LOCKER
		};

		// name: a handler's serialized loaderPartReason
		public static LoaderProgressPartInformation GetLoaderProgressPartInformation(string name)
		{
			// Linear scan that returns the first part whose Reason equals the name ordinally, so
			// "part_06_login" does not find PART_06_LOGIN.
			for (var i = 0; i < PARTS_BY_NAME.Length; i++)
			{
				if (string.Equals((string)PARTS_BY_NAME[i].Reason, name, System.StringComparison.Ordinal))
					return PARTS_BY_NAME[i];
			}

			// An unknown, null or empty name returns the type's default value instead of throwing.
			return default;
		}
	}
}
