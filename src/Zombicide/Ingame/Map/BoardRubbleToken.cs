/*
 * Removes the zone under the rubble token from play: every neighbor drops its link to it, and then
 * the zone is deactivated.
 */
using Selrolor.Zombicide.Ingame.BoardTokens;

namespace Selrolor.Zombicide.Ingame.Map

{
	public class BoardRubbleToken : BoardToken
	{
		public void Init()
		{
			BoardZone zone = GetZone();
			if (null == zone)
			{
				return;
			}
			
			var zones = zone.GetNeighborZones(BoardZone.ConnectionType.ANY);
			
			for (int i = 0; i < zones.Count; i++)
			{
				zones[i].RemoveNeighbor(zone);
			}
			
			zone.SetActive(false);
		}
	}
}
