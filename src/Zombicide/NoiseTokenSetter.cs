/*
 * Spawns the noise token prefab and, after creation, sets the token active or inactive from the
 * inspector flag, which is on by default.
 */
using Selrolor.Zombicide.Ingame.Map;

namespace Selrolor.Zombicide
{
    public class NoiseTokenSetter : TokenSetter<BoardNoiseToken>
    {
        public bool activeAtStart = true;

        protected override void Awake()
        {
            _folderPath = "Prefabs/Noise/";
            _prefabName = "NoiseToken";
            base.Awake();

            GetAssignedToken().isActive = activeAtStart;
        }
    }
}
