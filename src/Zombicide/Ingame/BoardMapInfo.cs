/*
 * Computes the bounding box of all map tiles on the X and Y axes and its center, once, at
 * construction.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
	public class BoardMapInfo
	{
		public BoardMapInfo(BoardGameBoardInfoHolder infoHolder)
		{
			List<BoardTile> tiles = infoHolder.AllMapTiles;

			// With no tile list the properties stay at their default zeros.
			if (tiles == null) return;

			// Starting at the opposite infinities lets the first tile set all four bounds; an
			// empty list leaves them there.
			float minX = Mathf.Infinity, maxX = Mathf.NegativeInfinity, minY = Mathf.Infinity, maxY = Mathf.NegativeInfinity;
			foreach (var tile in tiles)
			{
				// The cast keeps x and y of the position and drops z.
				Vector2 pos = (Vector2)tile.Positon;
				if(pos.x < minX)
				{
					minX = pos.x;
				}
				if(pos.x > maxX)
				{
					maxX = pos.x;
				}
				if(pos.y < minY)
				{
					minY = pos.y;
				}
				if(pos.y > maxY)
				{
					maxY = pos.y;
				}
			}

			// Midpoint of each range: tiles at x 0, 4 and 10 give min 0, max 10 and a center x of
			// 5.
			var xMiddle = minX + (maxX - minX) / 2;
			var yMiddle = minY + (maxY - minY) / 2;
			MapCenter = new Vector2(xMiddle, yMiddle);
			
			MapXExpanse = new Expanse(minX, maxX);
			MapYExpanse = new Expanse(minY, maxY);
		}

		public Vector2 MapCenter { get; private set; }
		public Expanse MapXExpanse { get; private set; }
		public Expanse MapYExpanse { get; private set; }

		public struct Expanse
		{

			public float min;
			public float max;

			public Expanse(float min, float max)
			{
				this.min = min;
				this.max = max;
			}
		}
	}
}
