/*
 * Holds the property key, path prefix and postfixes that UIClassIcon joins as prefix + icon key +
 * postfix into a class icon path.
 */
using UnityEngine;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.UI.Constants
{
	public class UIClassConstants: MonoBehaviour
	{
		public const string PROPPERTY_KEY_FOR_ICON = "image";
		public const string RESOURCES_PATH_FOR_ICON = "res://Graphics/Classes/Icons/";
        public const string POSTFIX_FOR_REGULAR_ICON = "_regular";
        public const string POSTFIX_FOR_SIMPLE_ICON = "_simple";
	}

}
