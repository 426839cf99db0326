/*
 * Objective setter for food tokens: it picks the food prefab and, through the post-creation hook,
 * writes the configured food value onto the spawned food token.
 */
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;

namespace Selrolor.Zombicide
{
    public class FoodTokenSetter : ObjectiveTokenSetter
    {
        [SerializeField] private int foodValue;
        public int FoodValue { get { return foodValue; } }

        protected override void SetPrefab()
        {
            _folderPath = "Prefabs/Objective/";
            _prefabName = "FoodToken";
        }

        protected override void OnPrefabCreated()
        {
            // Runs inside the base CreatePrefab, before ObjectiveTokenSetter.Awake subscribes to
            // the token's collected event.
            SetTokenFoodValue();
            base.OnPrefabCreated();
        }

        private void SetTokenFoodValue()
        {
            _instance.GetComponent<BoardFoodToken>().FoodValue = foodValue;
        }
    }
}
