/*
 * Produces a boolean roll result for a dice count and accuracy.
 */
namespace Selrolor.Zombicide.Ingame
{
	public interface IRollResultProvider
	{
		bool[] GetRollResult(int dice, float accuracy);
	}
}
