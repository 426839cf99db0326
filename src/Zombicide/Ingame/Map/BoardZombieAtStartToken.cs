/*
 * Places one zombie on the token's zone at setup and then destroys the token. The type, species
 * and health set in the inspector are the defaults. A random spawn card drawn for dangerLevelToUse
 * can replace the zombie, its health, or both, depending on useZombieFromDB and useHealthFromDB.
 * When only health comes from the database, the health range comes from a random deck card of the
 * inspector type with a nonzero weight for the chosen level. If no such card exists, the drawn
 * card's range is used.
 */
using System.Linq;
using Selrolor.Zombicide.Ingame.BoardTokens;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Map
{
    public class BoardZombieAtStartToken : BoardToken
    {
        public ZombieType zombieType;

        public ZombieSpecies zombieSpecies;

        public int health = 1;

        public bool useHealthFromDB;

        public bool useZombieFromDB;

        public bool useFirstSpawnWeight;

        public bool ignoreWeights;

        public DangerLevel dangerLevelToUse;

        public void Init()
        {
            BoardGameSpawnerManager bgsp = BoardGameController.Instance.BoardGameSpawnerManager;
            // Without a spawner manager nothing is spawned, and the token is not destroyed either.
            if (bgsp == null)
            {
                return;
            }

            var spawnDeck = bgsp.SpawnDeck;
            var spawnInfo = new SpawnInfo();
            spawnInfo.zombieType = zombieType;
            spawnInfo.zombieSpecies = zombieSpecies;
            spawnInfo.healthPoints = health;

            var selectedCard = bgsp.GetRandomSpawnCard(dangerLevelToUse, useFirstSpawnWeight);

            if (useZombieFromDB && selectedCard != null)
            {
                spawnInfo.zombieSpecies = selectedCard.ZombieSpecies;
                spawnInfo.zombieType = selectedCard.ZombieType;
            }

            if (useHealthFromDB && selectedCard != null)
            {
                if (useZombieFromDB)
                {
                    spawnInfo.healthPoints = DefineHealthValue(selectedCard.MinimumHP, selectedCard.MaximumHP);
                }
                else
                {
                    // Keeps the cards of the inspector zombie type whose weight is positive, using
                    // the first-spawn weight or the weight for the danger level. Any level other
                    // than Blue, Yellow or Orange uses the red weight. ignoreWeights keeps every
                    // card of that type.
                    var possibleCards = spawnDeck.Where(x => x.ZombieType == zombieType)
                        .Where(x => ignoreWeights || (useFirstSpawnWeight
                                        ? x.WeightFirst > 0
                                        : dangerLevelToUse == DangerLevel.Blue ? x.WeightBlue > 0
                                            : dangerLevelToUse == DangerLevel.Yellow ? x.WeightYellow > 0
                                            : dangerLevelToUse == DangerLevel.Orange ? x.WeightOrange > 0 : x.WeighthRed > 0)).ToList();
                    var cardHealth = possibleCards != null && possibleCards.Count > 0 ? possibleCards[Random.Range(0, possibleCards.Count)] : null;
                    if (cardHealth == null)
                    {
                        spawnInfo.healthPoints = DefineHealthValue(selectedCard.MinimumHP, selectedCard.MaximumHP);
                    }
                    else
                    {
                        spawnInfo.healthPoints = DefineHealthValue(cardHealth.MinimumHP, cardHealth.MaximumHP);
                    }
                }
            }

            // The zombie is added whether or not a card was drawn. A null card simply leaves the
            // inspector values in place.
            bgsp.AddZombieInZone(GetZone(), spawnInfo.zombieType, spawnInfo.zombieSpecies, spawnInfo.healthPoints, false);

            Destroy(gameObject);
        }

        /// <summary>
        /// Draws a value with Random.Range(int, int), whose upper bound is exclusive, then scales
        /// it by the two settings multipliers and rounds. Example: a range of 2 to 4 yields 2 or 3.
        /// With multipliers 1.5 and 1, a 3 becomes 4.5, which RoundToInt rounds to the even 4.
        /// </summary>
        private int DefineHealthValue(int minHealth, int maxHealth, bool useZombieMultiplier = true)
        {
            var health = BoardGameController.Instance.Settings.ZombiesMultiplier *
                         BoardGameController.Instance.Settings.ScavengeZombieHpMultiplier;
            var returnHealth = Random.Range(minHealth, maxHealth);
            if (useZombieMultiplier)
            {
                returnHealth = Mathf.RoundToInt(returnHealth * (float)health);
            }

            return returnHealth;
        }
    }
}
