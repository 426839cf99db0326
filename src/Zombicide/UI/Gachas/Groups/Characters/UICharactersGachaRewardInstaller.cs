/*
 * Refresh turns one inventory change from a gacha into the character-reward presentation. It looks
 * up the character whose currency matches the changed catalog item, then reads two states: whether
 * that character is unlocked, and whether its rank can be upgraded. Next it picks the next ability
 * level that an upgrade would unlock, and from all of this derives the reward state. The
 * character, the ability level and the state are then installed into the children. Finally, every
 * counter effect is set to run from the count before the reward to the current count, measured
 * against the price of the next unlock or upgrade.
 */
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI.Effects;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Gachas.Groups.Characters
{
    public sealed class UICharactersGachaRewardInstaller : UIInstaller<BackendInventoryChange>
    {
        public override void Refresh()
        {
            // Without the backend manager nothing is installed, so children keep whatever they
            // showed before.
            var backendManager = Singleton<BackendManager>.Instance;
            if (backendManager == null)
            {
                Debug.LogWarning(Warning.GetMissingReferenceMsg(), this);
                return;
            }

            // Character
            var character = Data.CatalogItem != null
                ? backendManager.Data.Characters.GetCharacterByCurrency(Data.CatalogItem.Id)
                : null;

            // Character unlock state
            var buyableCharacter = character as IBuyable;
            // A missing or non-buyable character counts as Unavailable, which leaves the reward
            // state at UnlockCharacter.
            var unlockState = buyableCharacter != null
                ? buyableCharacter.GetBuyState().Status
                : TradeStatus.Unavailable;

            // Character upgrade state
            var upgradeableCharacterRank = character != null
                ? character.Rank as IUpdatable<ICharacterRankUpdate>
                : null;
            var upgradeState = upgradeableCharacterRank != null
                ? upgradeableCharacterRank.GetUpdateState().Status
                : TradeStatus.Unavailable;

            // Current Palaroid rank
            var currentPaloid = Data.Inventory != null && Data.CatalogItem != null
                ? Data.Inventory.GetCatalogItemCount(Data.CatalogItem.Id, BackendInventoryItemCountType.Free, BackendInventoryItemCountState.User)
                : 0;

            // Target Palaroid rank
            var targetPaloid = currentPaloid - Data.Delta;

            // Price to unlock character
            var characterPrice = character != null
                ? unlockState == TradeStatus.Done
                    ? upgradeableCharacterRank.GetUpdatePrice(TradeMode.Regular)
                    : buyableCharacter.GetBuyPrice(TradeMode.Regular)
                : default(IPrice);
            // The price is the unlock price until the character is unlocked and the rank update
            // price afterwards. Its Count is the counters' maximum, and is 0 when no price exists.
            var characterPaloidCount = characterPrice != null
                ? characterPrice.Count
                : 0;

            // Get first locked ability correlated with current palaroid
            var characterAbilityLevel = default(IAbilityLevel);
            var currentRank = upgradeableCharacterRank == null || upgradeableCharacterRank.CurrentUpdate == null
                ? null
                : upgradeableCharacterRank.CurrentUpdate.AbilitiesLevels;
            var nextRank = upgradeableCharacterRank == null || upgradeableCharacterRank.NextUpdate == null
                ? null
                : upgradeableCharacterRank.NextUpdate.AbilitiesLevels;
            var currentRankCount = currentRank == null ? 0 : currentRank.Count;
            var nextRankCount = nextRank == null ? 0 : nextRank.Count;
            // The scan runs from the highest index down and stops at the first match, so the
            // highest changing slot wins. Example: current ranks with 2 abilities and next ranks
            // with 3 match at i = 2, through the new step, and give nextRank[2]. With 3 and 3,
            // where only index 1 changes number, the result is nextRank[1]. With no next rank, the
            // result stays null.
            for ( var i = Mathf.Max(currentRankCount, nextRankCount) - 1; i >= 0; i-- )
            {
                var shouldUnlockAbility = nextRank != null && currentRankCount > i && nextRank.Count > i && currentRank[i].Number != nextRank[i].Number;
                var shouldUnlockStep = nextRank != null && currentRankCount != nextRankCount && i == currentRankCount;
                if ( shouldUnlockAbility || shouldUnlockStep )
                {
                    characterAbilityLevel = nextRank[i];
                    break;
                }
            }

            // Custom reward logic state calculation
            var rewardState = UICharactersGachaRewardState.UnlockCharacter;
            // Not yet unlocked gives UnlockCharacter. Unlocked with an upgrade available gives
            // UnlockStar when the ability count is unchanged and UnlockSkill when it grows. Any
            // other upgrade status gives MaxRankReached.
            if (unlockState == TradeStatus.Done)
            {
                rewardState = upgradeState == TradeStatus.Available
                    ? currentRankCount == nextRankCount
                        ? UICharactersGachaRewardState.UnlockStar
                        : UICharactersGachaRewardState.UnlockSkill
                    : UICharactersGachaRewardState.MaxRankReached;
            }

            // The values are installed even when null, so children clear out data from a previous
            // reward.
            UIContainer<ICharacter>.InstallInChildren(this, character);
            UIContainer<IAbilityLevel>.InstallInChildren(this, characterAbilityLevel);
            UIContainer<UICharactersGachaRewardState>.InstallInChildren(this, rewardState);

            // Character unlock and upgrade logic in overlay prefab
            var uiCounterEffects = GetComponentsInChildren<UICounterEffect>(true);
            // Example: 12 held after a reward with delta 5 and a price of 20 makes every counter
            // animate from 7 up to 12 out of 20, including inactive counters.
            for (var i = 0; i < uiCounterEffects.Length; i++)
            {
                var uiCounterEffect = uiCounterEffects[i];
                uiCounterEffect.CurrentCount = targetPaloid;
                uiCounterEffect.TargetCount = currentPaloid;
                uiCounterEffect.MaxCount = characterPaloidCount;
            }
        }
    }
}
