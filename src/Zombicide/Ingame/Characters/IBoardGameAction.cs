/*
 * Implemented by objects that carry out a given on-board action.
 */
using Selrolor.Zombicide.Ingame.UI;

namespace Selrolor.Zombicide.Ingame.Characters
{
	public interface IBoardGameAction
	{
        void PerformeAction(OnBoardAction boardAction);
	}
}
