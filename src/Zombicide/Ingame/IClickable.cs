/*
 * Implemented by objects that handle a click through OnClicked.
 */
namespace Selrolor.Zombicide.Ingame
{
	public interface IClickable
	{
		void OnClicked();
	}
}
