/*
 * Tutorial message placements: the tens digit picks bottom (1) or top (2), and the units digit
 * picks left (1) or right (2).
 */
namespace Selrolor.Zombicide.UI.Tutorial
{
    public enum TutorialMessagePosition
	{
        ingame_overlap = 0,
        bottom_left = 11,
        bottom_right = 12,
        top_left = 21,
        top_right = 22
    }
}
