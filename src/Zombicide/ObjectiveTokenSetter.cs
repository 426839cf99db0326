/*
 * Spawns an objective token and raises the token's collected event again as its own, so listeners
 * can subscribe on the setter object. Subclasses override SetPrefab, which Awake calls before the
 * base creates the instance.
 */
using System;
using Selrolor.Zombicide.Ingame.Map;

namespace Selrolor.Zombicide
{
    public class ObjectiveTokenSetter : TokenSetter<BoardObjectiveToken>
    {
        public event Action<BoardObjectiveToken> OnObjectiveCollected;

        protected virtual void SetPrefab()
        {
            _folderPath = "Prefabs/Objective/";
            _prefabName = "ObjectiveToken";
        }

        protected override void Awake()
        {
            SetPrefab();
            base.Awake();

            // Subscribes only after base.Awake, because the token is assigned while the prefab is
            // created.
            _assignedToken.OnObjectiveCollected += ObjectiveCollected;
        }

        protected override void OnDestroy()
        {
            // Unsubscribes before base.OnDestroy, which can destroy the instance in edit mode.
            _assignedToken.OnObjectiveCollected -= ObjectiveCollected;
            base.OnDestroy();
        }

        private void ObjectiveCollected(BoardObjectiveToken token)
        {
            if (OnObjectiveCollected != null)
            {
                OnObjectiveCollected(token);
            }
        }
    }
}
