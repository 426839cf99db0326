/*
 * Shows the player's name, or a fixed default name when no player is bound.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Players
{
	public class UIPlayerName : UITextView<IPlayer>
	{
		public override void Refresh()
		{
			if (UIText != null)
			{
				UIText.Format(Data != null ? Data.Name : "ZombicidePlayer");
			}
		}
	}
}
