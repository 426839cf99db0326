/*
 * Keeps only the most recent noise zone. AddNoise replaces it and raises OnNewNoise, ignoring null
 * zones. RemoveNoise clears it only if that zone is still the current one, and raises no event.
 */
using System;
using Selrolor.Zombicide.Ingame.Map;

namespace Selrolor.Zombicide.Ingame
{
    public class BoardGameNoiseManager
    {
        public BoardZone NoisestZone { get; private set; }

        public event Action OnNewNoise;

        public void AddNoise(BoardZone zone)
        {
            if(null == zone)
            {
                return;
            }
            NoisestZone = zone;
            if (OnNewNoise != null) OnNewNoise();
        }

        public void RemoveNoise(BoardZone zone)
        {
            if (zone != null &&  NoisestZone == zone)
            {
                NoisestZone = null;
            }
        }
    }
}
