/*
 * Visible only when the run has positive collected food or a positive zombie drop, checked
 * separately.
 */
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIResultScreenFoodCollectedAvailability : UIAvailability<BoardGameProgressManager>
    {
        protected override bool GetAvailability()
        {
            return Data != null && (Data.FoodCollectedIngame > 0 || Data.ZombieDropIngame > 0);
        }
    }
}
