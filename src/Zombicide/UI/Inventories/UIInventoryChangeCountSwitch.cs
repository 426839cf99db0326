/*
 * Feeds an inventory change's delta to the numeric switch as its value.
 */
namespace Selrolor.Zombicide.UI.Inventories
{
    public class UIInventoryChangeCountSwitch : UINumericSwitch<Backend.Inventories.BackendInventoryChange>
    {
        protected override float GetValue()
        {
            return Data.Delta;
        }
    }
}
