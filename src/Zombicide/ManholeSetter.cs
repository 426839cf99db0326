/*
 * Spawns the manhole prefab; the path fields are set before base.Awake so that the base loads this
 * asset.
 */
using Selrolor.Zombicide.Ingame.Map;

namespace Selrolor.Zombicide
{
    public class ManholeSetter : TokenSetter<BoardManholeToken>
    {
        protected override void Awake()
        {
            _folderPath = "Prefabs/Manhole/";
            _prefabName = "Manhole";
            base.Awake();
        }
    }
}
