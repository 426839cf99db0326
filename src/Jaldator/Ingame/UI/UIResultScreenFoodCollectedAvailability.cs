using Selrolor.Jaldator.UI;

namespace Selrolor.Jaldator.Ingame.UI
{
    public class UIResultScreenFoodCollectedAvailability : UIAvailability<BoardGameProgressManager>
    {
        protected override bool GetAvailability()
        {
            return Data != null && (Data.FoodCollectedIngame > 0 || Data.ZombieDropIngame > 0);
        }
    }
}
