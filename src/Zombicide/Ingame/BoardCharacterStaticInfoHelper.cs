/*
 * Property key for a character's icon in its static info.
 */
using System.Runtime.CompilerServices;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Ingame
{
	public static class BoardCharacterStaticInfoHelper
	{
		public const string PROPERTY_KEY_FOR_ICON = "icon";
	}
}
