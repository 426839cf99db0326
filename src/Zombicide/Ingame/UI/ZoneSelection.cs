/*
 * Selection state of a board zone, including a zone holding a character.
 */
namespace Selrolor.Zombicide.Ingame.UI
{
	public enum ZoneSelection
	{
		toSelect,
		selected,
		withCharacter,
		none
	}
}
