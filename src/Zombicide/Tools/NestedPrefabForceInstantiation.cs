using UnityEngine;

namespace Selrolor.Zombicide.Tools
{
	public static class NestedPrefabForceInstantiation
	{
		// Empty: the engine copies a prefab with its nested prefabs at once, so they already stand under the root
		public static void ForceInstantiate(GameObject root)
		{
		}
	}
}
