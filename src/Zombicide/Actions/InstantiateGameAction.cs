/*
 * Spawns the slot's prefab, at the slot's position and rotation if one is set, then optionally
 * parents it.
 */
using UnityEngine;
using Selrolor.Zombicide.Types;
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.Actions
{
	public class InstantiateGameAction : BasicAction
    {
		public InstantiationSlot slot;
		
		protected override void Execution()
		{
			if (slot.prefab == null)
				return;

 			bool positioned = slot.position != null;
			Transform pNode = positioned ? Instantiate( slot.prefab, slot.position.position, slot.position.rotation ) : Instantiate( slot.prefab );

			if (pNode != null && slot.parent != null)
			{
                // World pose is kept only when a position was given; an unpositioned instance
                // keeps its local values under the new parent.
                pNode.SetParent(slot.parent, positioned);
			}
		}
	}
}
