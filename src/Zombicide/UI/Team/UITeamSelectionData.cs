/*
 * Per-entry team selection UI data that holds only a selected flag.
 */
namespace Selrolor.Zombicide.UI.Team
{
    public struct UITeamSelectionData
    {
        public bool IsSelected;
    }
}
