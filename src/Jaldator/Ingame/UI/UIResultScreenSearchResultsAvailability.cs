using Selrolor.Jaldator.UI;
using UnityEngine;

namespace Selrolor.Jaldator.Ingame.UI
{
    public class UIResultScreenSearchResultsAvailability : UIAvailability<BoardGameProgressManager>
    {
        protected override bool GetAvailability()
        {
            return Data != null && Data.SearchResultsIngame.Count > 0;
        }
    }
}
