/*
 * Shows and gates the change in refill production limit between a building level's current and
 * next update. The text view prints next minus current, and the availability check passes only
 * when both updates exist and their limits differ.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.Inventories.Refilling;

namespace Selrolor.Zombicide.UI.Buildings.Refilling
{
    public class UIBuildingRefillProductionLimitUpdate : UITextView<IBackendBuildingLevel>
    {
        public override void Refresh()
        {
            if (UIText != null)
            {
                // A level that isn't updatable yields null here, so both updates below stay null.
                var dataUpdatable = Data as IBackendBuildingLevelUpdatable;
                IBackendRefillable itemCurrent = dataUpdatable?.CurrentUpdate;
                IBackendRefillable itemUpdate = dataUpdatable?.NextUpdate;

                // For example, a current limit of 10 and a next limit of 15 prints the converted
                // 5; without both updates it prints 0.
                UIText.Format(itemCurrent != null && itemUpdate != null ? UINumbersConverter.Convert(itemUpdate.RefillConfiguration.ProductionLimit - itemCurrent.RefillConfiguration.ProductionLimit) : "0");
            }
        }
    }
    
    public class UIBuildingRefillProductionLimitUpdateAvailability : UIAvailability<IBackendBuildingLevel>
    {
        protected override bool GetAvailability()
        {
            var dataUpdatable = Data as IBackendBuildingLevelUpdatable;
            IBackendRefillable itemCurrent = dataUpdatable?.CurrentUpdate;
            IBackendRefillable itemUpdate = dataUpdatable?.NextUpdate;

            return (itemCurrent != null && itemUpdate != null && itemCurrent.RefillConfiguration.ProductionLimit != itemUpdate.RefillConfiguration.ProductionLimit);
        }
    }
}
