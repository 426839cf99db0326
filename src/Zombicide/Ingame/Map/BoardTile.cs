/*
 * A board tile that collects the manhole tokens placed on it, ignoring null arguments, and opens
 * or closes all of them together.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Ingame.BoardParts;

namespace Selrolor.Zombicide.Ingame.Map
{
    public class BoardTile : BoardPart
    {
        private List<BoardManholeToken> _tileManholes = new List<BoardManholeToken>();

        public List<BoardManholeToken> TileManholes
        {
            get { return _tileManholes; }
        }

        public void AddManholeToTile(BoardManholeToken manhole)
        {
            if (manhole != null)
            {
                _tileManholes.Add(manhole);
            }
        }

        public void SetTileManholes(bool open)
        {
            // The count is read once into i. Null entries are skipped, and the list is also
            // exposed through TileManholes, so it can change from outside.
            for (int i = _tileManholes.Count, j = 0; j < i; j++)
            {
                if (null == _tileManholes[j])
                {
                    continue;
                }

                _tileManholes[j].SetOpening(open);
            }
        }
    }
}
