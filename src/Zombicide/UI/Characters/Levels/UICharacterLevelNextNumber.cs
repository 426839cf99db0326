using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters.Levels
{
	/// <summary>
	/// Shows the number of the next level update; when there is none, the text keeps its last
	/// value.
	/// </summary>
	public class UICharacterLevelNextNumber : UITextView<ICharacterLevel>
	{
		protected override bool IsRefreshableInInactiveState()
		{
			return false;
		}

		public override void Refresh()
		{
			if (UIText != null)
			{
				if (Data == null)
				{
					return;
				}

				// Stays null for levels that cannot be updated, so nothing is written.
				ICharacterLevelUpdate update = null;

				if (Data is ICharacterLevelUpdatable)
				{
					update = (Data as ICharacterLevelUpdatable).NextUpdate;
				}

				if (update != null)
				{
					UIText.Format(update.Number);
				}
			}
		}
	}
}
