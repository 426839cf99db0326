/*
 * Progress toward the next danger level: current value, amount needed, and a max flag.
 */
namespace Selrolor.Zombicide.Ingame
{
	public struct DangerProgress
	{
		public int Current;
		public int NeededForNext;
		public bool IsMax;
	}
}
