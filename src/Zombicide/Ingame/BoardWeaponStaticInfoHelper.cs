/*
 * Resource folder and property key for a weapon's top-view image; the folder ends with a slash so
 * a file name can be appended directly.
 */
using System.Runtime.CompilerServices;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Ingame
{
	public static class BoardWeaponStaticInfoHelper
	{
		public const string RESOURCES_PATH_FOR_TOPVIEW_IMAGE = "WeaponsInGame/";
		public const string PROPPERTY_KEY_FOR_TOPVIEW_IMAGE = "top_view_image";
	}
}
