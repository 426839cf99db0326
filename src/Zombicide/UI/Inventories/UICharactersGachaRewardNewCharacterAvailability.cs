/*
 * Makes the element available only for a free-count change to a character that is not yet in the
 * inventory. The character is found by the inventory item's label used as its currency id. The
 * change must also account for the whole current free count, meaning the reward brought the first
 * copies.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.UI.Inventories
{
    public class UICharactersGachaRewardNewCharacterAvailability : UIAvailability<BackendInventoryChange>
	{
        protected override bool GetAvailability()
        {
            if (Data.InventoryItem == null)
            {
                return false;
            }

            if (Data.DeltaType != BackendInventoryItemCountType.Free)
            {
                return false;
            }

            var backendManager = Singleton<BackendManager>.Instance;
            var characterId = Data.InventoryItem.Label;
            var character = backendManager.Data.Characters.GetCharacterByCurrency(characterId);
            var buyableCharacter = character as IBackendCharacter;
            if (buyableCharacter == null)
            {
                return false;
            }

            var currentPaloidCount = Data.Inventory.GetCatalogItemCount(characterId, BackendInventoryItemCountType.Free, BackendInventoryItemCountState.User);
            var delta = Data.Delta;
            // Example: a delta of 3 with 3 now held passes, while 5 held fails because copies
            // existed before this reward.
            return currentPaloidCount <= delta && !buyableCharacter.IsInInventory;
        }
	}
}
