/*
 * Finds the board zone under an element by overlapping a 0.2-radius circle at its position against
 * colliders in layer mask 256, returning null when nothing is hit.
 */
using Selrolor.Zombicide.Ingame.BoardParts;
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.BoardElements
{
	public abstract class BoardElement : BoardPart
	{
		public virtual BoardZone GetZone()
		{
			Collider2D col = Physics2D.OverlapCircle(Positon, 0.2f, 256);

			if (col != null)
			{
				return col.GetComponent<BoardZone>();
			}
			return null;
		}
	}
}
