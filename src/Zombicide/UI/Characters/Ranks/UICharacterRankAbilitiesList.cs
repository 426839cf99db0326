/*
 * Shows a character rank's ability slots, marks which slot the next rank update unlocks or raises,
 * and draws a connector line to that slot. Refresh builds per-slot data and controller arrays
 * once, fills every holder from the current levels and the base levels, and records the upgrading
 * slot's controller. AnimateUnlockingAbilities and Punch then act on what the last Refresh found,
 * so Refresh must run with data first. Install must supply the static info before Refresh, because
 * unlock levels are read from its rarity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using DG.Tweening;

using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.Characters.Abilities;
using Selrolor.Zombicide.UI.Constants;
using Selrolor.Zombicide.Types;
using ReusablePrefabs;


namespace Selrolor.Zombicide.UI.Characters.Ranks
{
    public class UICharacterRankAbilitiesList : UIView<ICharacterRank>, IUIContainer<ICharacterStaticInfo>
    {
        /// <summary>
        /// One holder per ability slot; its array index is the slot position, and every per-slot
        /// array is sized from it.
        /// </summary>
        [SerializeField]
        private GameObject[]    _abiliteHolders;
        /// <summary>
        /// Connector stretched from its own position to the upgrading slot's connector; it is
        /// hidden when no slot upgrades.
        /// </summary>
        [SerializeField]
        private RectTransform   _connectorTransform;


        private UICharacterAbilityController [] _abilitiesControllers;

        private ICharacterStaticInfo		    _staticInfo;
        private UICharacterAbilityData []       _abilityData;


        /// <summary>
        /// Controller of the slot flagged for upgrade in the last Refresh; it is null when none is
        /// flagged.
        /// </summary>
        private UICharacterAbilityController    _itemController;
        private RectTransform                   _itemConnectorTransform;



        /// <summary>
        /// Creates the per-slot data objects only on the first call, then reuses them on later
        /// refreshes.
        /// </summary>
        private void SetUpAbilitiesData()
        {
            if (_abilityData != null)
                return;

            _abilityData = new UICharacterAbilityData[_abiliteHolders.Length];

            for (int i = 0; i < _abiliteHolders.Length; ++i)
            {
                _abilityData[i] = new UICharacterAbilityData();
            }
        }

        /// <summary>
        /// Caches each holder's ability controller from its ReusablePrefab instance; a holder
        /// without that component leaves a null entry, which callers skip.
        /// </summary>
        private void SetUpAbilitiesControllers()
        {
            if (_abilitiesControllers != null)
                return;

            _abilitiesControllers = new UICharacterAbilityController[_abiliteHolders.Length];

            for (int i = 0; i < _abiliteHolders.Length; ++i)
            {
                ReusablePrefab prefab = _abiliteHolders[i].GetComponent<ReusablePrefab>();
                if (prefab == null)
                {
                    _abilitiesControllers[i] = null;
                    continue;
                }

                UICharacterAbilityController item = prefab.Instance.GetComponent<UICharacterAbilityController>();
                _abilitiesControllers[i] = item;
            }
        }



        public void Install(ICharacterStaticInfo value)
        {
            _staticInfo = value;
        }

        public override void Refresh()
        {
            if (Data == null)
            {
                return;
            }

            SetUpAbilitiesData();
            SetUpAbilitiesControllers();

            IList<IAbilityLevel> levels = Data.AbilitiesLevels;

            // A rank that is not updatable has no base levels, no next update and no upgrade
            // flags.
            var dataUpdatable = Data as ICharacterRankUpdatable;
            var allLevels = dataUpdatable?.AllBaseAbilitiesLevels;
            var rankLevels = new List<IAbilityLevel>(levels);

            // Appends base levels starting at the current count minus the first update's ability
            // count. Example: 3 current levels, a first update with 2 abilities and 5 base levels
            // start at 1 and append base levels 1 to 4, giving 7 entries. With no first update,
            // the start is the current count, so slot i beyond the current levels shows base level
            // i.
            if (allLevels != null)
                for (int i = rankLevels.Count - (dataUpdatable.AllUpdates.Count > 0 && dataUpdatable.AllUpdates[0] != null ? dataUpdatable.AllUpdates[0].AbilitiesLevels.Count : 0); i < allLevels.Count; i++)
                    rankLevels.Add(allLevels[i]);

            var next = dataUpdatable?.NextUpdate;
            var nextLevels = next?.AbilitiesLevels;

            _itemController = null;
            _itemConnectorTransform = null;

            // Holds, for each slot, the rank Number at which that ability next rises; 0 means no
            // such rank was found.
            int[] nextRankForAbilityIncrease = dataUpdatable != null ? GetNextRanksNeededForAbilitiesToUpgrade(dataUpdatable) : new int[_abiliteHolders.Length];

            // Runs from the last slot down to the first, so when several slots are flagged for
            // upgrade the lowest index is the one kept in _itemController.
            for (int i = _abiliteHolders.Length - 1; i >= 0; i--)
            {
                _abilityData[i].isLocked = i >= levels.Count;
                _abilityData[i].index = i;
                bool contains_more = nextLevels != null && nextLevels.Count > levels.Count;
                // A slot upgrades when the next update adds abilities and this is the first new
                // slot, or when both ranks have the slot and the next one has a higher Number.
                // Example: with current levels of 2 and 3 abilities in the next update, only slot
                // 2 qualifies through the first clause.
                _abilityData[i].isToUpgrade = (contains_more && i == levels.Count) || (nextLevels != null && levels.Count > i && nextLevels.Count > i && levels[i].Number < nextLevels[i].Number);
                _abilityData[i].unlockLevel = UIAbilityConstants.GetUnlockLevelNumber(_staticInfo.Rarity, i);
                _abilityData[i].rankNeededForNextUpgrade = nextRankForAbilityIncrease[i];

                UIContainer<IAbilityLevel>.InstallInChildren(_abiliteHolders[i], rankLevels.Count > i ? rankLevels[i] : null);
                UIContainer<UICharacterAbilityData>.InstallInChildren(_abiliteHolders[i], _abilityData[i]);

                if (_abilityData[i].isToUpgrade)
                {
                    _itemController = _abiliteHolders[i].GetComponentInChildren<UICharacterAbilityController>();
                    _itemConnectorTransform = _itemController != null ? _itemController.ConnectorTransform : null;
                }
            }


            if (_itemConnectorTransform != null)
            {
                StartCoroutine(ConnectorUpdateRoutine(_itemConnectorTransform));
                _connectorTransform.gameObject.SetActive(true);
            }
            else
            {
                _connectorTransform.gameObject.SetActive(false);
            }

        }


        /// <summary>
        /// Plays the unlock animation on slots that are both locked and flagged for upgrade. The
        /// callback is delayed by the animation time when any such slot exists, even one whose
        /// controller is null; otherwise it fires at once.
        /// </summary>
        public void AnimateUnlockingAbilities(BasicEvent OnFinishedEvent)
        {
            bool isAnyAbilityLocked = false;

            for (int i = 0; i < _abilitiesControllers.Length; ++i)
            {
                if (_abilityData[i].isLocked && _abilityData[i].isToUpgrade)
                {
                    if (_abilitiesControllers[i] != null)
                        _abilitiesControllers[i].AnimateUnlocking();
                    isAnyAbilityLocked = true;
                }
            }

            if (OnFinishedEvent != null)
            {
                if (isAnyAbilityLocked)
                    DOVirtual.DelayedCall(UICharacterAbilityController.AnimationTime, OnFinishedEvent.Execute);
                else
                    OnFinishedEvent.Execute();
            }
        }


        /// <summary>
        /// Scans updates from index Number-1 up to Count-2 and records, for each ability, the
        /// Number of the first update whose level number is higher than the current one. Example:
        /// with Number 2 and 5 updates, it reads updates 1, 2 and 3. Later updates never overwrite
        /// an entry that is already set.
        /// </summary>
        private int[] GetNextRanksNeededForAbilitiesToUpgrade(ICharacterRankUpdatable updatableRank)
        {
            int abilitiesCount = updatableRank.AbilitiesLevelsNumbers.Count;
            int[] result = new int[abilitiesCount];

            for (int i = updatableRank.Number; i < updatableRank.AllUpdates.Count; i++)
            {
                ICharacterRankUpdate updateRank = updatableRank.AllUpdates[i - 1];
                for (int j = 0; j < abilitiesCount; j++)
                {
                    if (result[j] == 0)
                    {
                        if (updateRank.AbilitiesLevelsNumbers[j] > (updatableRank.AbilitiesLevelsNumbers[j]))
                            result[j] = updateRank.Number;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Forwards the punch effect to the upgrading slot from the last Refresh; it does nothing
        /// when there is none.
        /// </summary>
        public void Punch()
        {
            if (_itemController != null)
            { 
                _itemController.Punch();
            }
        }

        private IEnumerator ConnectorUpdateRoutine(RectTransform connectorTransform)
        {
            yield return new WaitForEndOfFrame(); // just to make sure the layout will get refreshed first

            // Takes the absolute world-space distance on each axis between the two connectors.
            // Example: (100,50) and (160,20) give (60,30), which is converted to local space so
            // that sizeDelta matches the connector's own scale.
            var worldSize = new Vector2(
                Mathf.Abs(_connectorTransform.position.x - connectorTransform.position.x),
                Mathf.Abs(_connectorTransform.position.y - connectorTransform.position.y));

            _connectorTransform.sizeDelta = _connectorTransform.InverseTransformVector(worldSize);
        }
    }
}
