/*
 * Objective setter variant that swaps in the clue token prefab; the base Awake calls SetPrefab
 * before it loads anything.
 */
using Selrolor.Zombicide.Ingame.Map;

namespace Selrolor.Zombicide
{
    public class ClueTokenSetter : ObjectiveTokenSetter
    {
        protected override void SetPrefab()
        {
            _folderPath = "Prefabs/Objective/";
            _prefabName = "ClueToken";
        }
    }
}
