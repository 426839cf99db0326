/*
 * Builds one inside card for each reward rarity in the installed mission's pass transaction,
 * destroying any cards built before. Other effects then look the cards up by order.
 */
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.UI;
using System.Linq;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionPassInSideCards : UIView<IBackendMission>
    {
        [SerializeField]
        private UIMissionPassInsideCard _uiInsideCard;

        /// <summary>
        /// Indexed by each rarity's Order, not by the order in which cards are spawned.
        /// </summary>
        private UIMissionPassInsideCard[] _insideCards;

        protected override void OnInstall(IBackendMission value)
        {
            base.OnInstall(value);
            if (Data == null)
            {
                return;
            }

            var missionState = Data.GetMissionPassTransactionState();
            var rarities = missionState.RewardsRarities;
            if (rarities == null)
            {
                return;
            }

            // Cards are instantiated in this sequence: higher Metal first, with ties broken by
            // Order. For example, Orders 0 (Metal 1), 1 (Metal 3) and 2 (Metal 3) spawn as 1, 2,
            // 0.
            var orderedRarities = rarities.OrderByDescending(ri => ri.Rarity.Metal).ThenBy(ri => ri.Order);
            if (_insideCards != null)
            {
                foreach (var oldCard in _insideCards)
                {
                    if (oldCard != null)
                    {
                        Destroy(oldCard.gameObject);
                    }
                }
            }
            // The array is sized by count and Order is used directly as the index, so Orders must
            // lie in 0..count-1.
            _insideCards = new UIMissionPassInsideCard[orderedRarities.Count()];
            foreach (var ri in orderedRarities)
            {
                var card = Instantiate(_uiInsideCard, this.transform, false);
                card.Rarity = ri.Rarity;
                // Besides setting the Rarity field, this installs the rarity into the card's UI
                // children.
                UIContainer<Backend.Types.IRarity>.InstallInChildren(card, ri.Rarity);
                _insideCards[ri.Order] = card;
            }
        }

        public UIMissionPassInsideCard GetCardWithOrder(int order)
        {
            // Logs a warning and returns null when no cards were built or the order is past the
            // end.
            if (_insideCards == null || _insideCards.Length <= order)
            {
                Debug.LogWarning("[UI][RewardScreen] Reward card not found");
                return null;
            }

            return _insideCards[order];
        }
    }
}
