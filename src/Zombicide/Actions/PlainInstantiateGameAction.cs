/*
 * Spawns a copy of the prefab at this object's position and rotation and parents it to this
 * object, keeping its world pose.
 */
using UnityEngine;
using Selrolor.Zombicide.Types;
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.Actions
{
	public class PlainInstantiateGameAction : BasicAction
    {
		public Transform prefab;

		protected override void Execution()
		{
            if (prefab == null)
                return;

			Transform pNode = Instantiate( prefab, transform.position, transform.rotation );
			if (pNode != null)
			{
				pNode.SetParent( transform, true );
			}
		}
	}
}
