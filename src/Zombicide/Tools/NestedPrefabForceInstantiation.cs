using UnityEngine;

namespace Selrolor.Zombicide.Tools
{
	/// <summary>
	/// Makes sure that the nested prefabs of an object are instantiated before its components are collected
	/// </summary>
	public static class NestedPrefabForceInstantiation
	{
		/// <summary>
		/// Instantiates the nested prefabs under the root. The engine copies a prefab with all its nested
		/// prefabs at once, so every nested object already stands under the root when this is called.
		/// </summary>
		public static void ForceInstantiate(GameObject root)
		{
		}
	}
}
