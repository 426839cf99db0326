/*
 * Displayed health of a character: perfect, injured or dead.
 */
namespace Selrolor.Zombicide.Ingame.UI
{
	public enum HealthState
	{
		Perfect,
		Injured,
		Dead
	}
}
