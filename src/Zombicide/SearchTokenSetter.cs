/*
 * Spawns the search token prefab and copies the serialized search id onto its search token
 * component.
 */
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide
{
    public class SearchTokenSetter : TokenSetter<BoardObjectiveToken>
    {
        [SerializeField]
        private string _searchId;

        protected override void Awake()
        {
            _folderPath = "Prefabs/Search/";
            _prefabName = "SearchToken";
            base.Awake();

            AssignSearchIdToToken();
        }

        private void AssignSearchIdToToken()
        {
            // Reads the component from the instance because the typed token is the general
            // objective token, not the search subtype.
            _instance.GetComponent<BoardSearchToken>().SearchId = _searchId;
        }
    }
}
