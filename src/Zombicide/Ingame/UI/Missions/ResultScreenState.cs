/*
 * Result screen states pairing opening and promotion with availability; values are explicit, 0 to
 * 3.
 */
namespace Selrolor.Zombicide.Ingame.UI.Missions
{
	public enum ResultScreenState
	{
		OpeningNotAvalaible = 0,
		OpeningAvalaible = 1,
		PromotionNotAvalaible = 2,
		PromotionAvalaible = 3,
	}
}
