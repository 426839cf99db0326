/*
 * A tutorial marker that turns any character entering its zone into a call to the parameterless
 * OnZoneEntered callback. Init must run before the component is disabled, because OnDisable
 * unsubscribes from the zone that Init looked up.
 */
using System;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame.BoardTokens;

namespace Selrolor.Zombicide.Ingame.Map
{
    public class BoardTutorialZoneToken : BoardToken
    {
        private BoardZone _myZone;

        public Action OnZoneEntered;

        public void Init()
        {
            _myZone = GetZone();
            _myZone.OnCharacterEntered += ZoneEntered;
        }

        private void OnDisable()
        {
            _myZone.OnCharacterEntered -= ZoneEntered;
        }

        private void ZoneEntered(ICharacter character)
        {
            if (null != OnZoneEntered)
            {
                OnZoneEntered();
            }
        }
    }
}
