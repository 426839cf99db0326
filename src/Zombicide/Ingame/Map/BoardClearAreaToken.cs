/*
 * Declares a token type whose Init looks up the zone beneath it.
 */
using Selrolor.Zombicide.Ingame.BoardTokens;

namespace Selrolor.Zombicide.Ingame.Map
{
	public class BoardClearAreaToken : BoardToken
	{
		public void Init()
		{
			BoardZone zone = GetZone();
			if (null == zone)
			{
				return;
			}
		}
	}
}
