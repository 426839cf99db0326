/*
 * Shows a reward currency's count and turns on the one cash, gold or food object whose currency id
 * matches the item's id. The other two are turned off. Currency counts are rewrapped as IId counts
 * so both install paths reach the same Refresh.
 */
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI.Currencies;
using Selrolor.Zombicide.UI.DB;
using Selrolor.Zombicide.Types;
using RSG;
using UnityEngine;
using UnityEngine.UI;
using Selrolor.Playlive.Logging;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.UI.Missions;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.UI.Characters.Levels;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionRewardCurrencyResult : UIView<BackendItemCount<IId>>, IUIContainer<BackendItemCount<ICurrency>>, IUIContainer
    {
        [SerializeField]
        private Text _countText;
        [SerializeField]
        private GameObject _cash;
        [SerializeField]
        private GameObject _gold;
        [SerializeField]
        private GameObject _food;

        void IUIContainer<BackendItemCount<ICurrency>>.Install(BackendItemCount<ICurrency> value)
        {
            Install(new BackendItemCount<IId>() { Item = value.Item, Count = value.Count });
        }

        public override void Refresh()
        {
            // A null item gives a null id, which matches none of the three currencies.
            var currencyId = Data.Item?.Id;
            GameObject visibleCurrencyGO = null;

            if (string.Equals(currencyId, ConstantsCurrencies.GetCurrencyId(ConstantsCurrencies.Currency.gold)))
                visibleCurrencyGO = _gold;

            if (string.Equals(currencyId, ConstantsCurrencies.GetCurrencyId(ConstantsCurrencies.Currency.food)))
                visibleCurrencyGO = _food;

            if (string.Equals(currencyId, ConstantsCurrencies.GetCurrencyId(ConstantsCurrencies.Currency.money)))
                visibleCurrencyGO = _cash;
            
            // When nothing matches, for example a weapon or an empty reward, visibleCurrencyGO
            // stays null and all three objects are deactivated. Unassigned objects are skipped.
            if (_cash != null)
                _cash.SetActive(_cash == visibleCurrencyGO);
            if (_gold != null)
                _gold.SetActive(_gold == visibleCurrencyGO);
            if (_food != null)
                _food.SetActive(_food == visibleCurrencyGO);

            if (_countText != null)
            {
                _countText.Format(Data.Count);
            }
        }
    }
}
