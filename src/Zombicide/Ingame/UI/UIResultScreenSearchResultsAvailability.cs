/*
 * Visible only when data exists and the run produced at least one search result.
 */
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIResultScreenSearchResultsAvailability : UIAvailability<BoardGameProgressManager>
    {
        protected override bool GetAvailability()
        {
            return Data != null && Data.SearchResultsIngame.Count > 0;
        }
    }
}
