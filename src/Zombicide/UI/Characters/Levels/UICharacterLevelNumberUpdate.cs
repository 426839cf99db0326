/*
 * Shows how many level numbers the next update advances and hides the parent row when there is no
 * update or no difference.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters.Levels
{
	public class UICharacterLevelNumberUpdate : UITextView<ICharacterLevel>
	{
		public override void Refresh()
		{
			if (Data == null)
			{
				return;
			}

			if (UIText != null)
			{
				ICharacterLevelUpdate update = null;

				if (Data is ICharacterLevelUpdatable)
				{
					update = (Data as ICharacterLevelUpdatable).NextUpdate;
				}

				if (update != null)
				{
					// Example: level 3 with a next update numbered 4 shows 1.
					if (Data.Number != update.Number)
					{
						transform.parent.gameObject.SetActive(true);
						UIText.Format(update.Number - Data.Number);
					}
					else
					{
						transform.parent.gameObject.SetActive(false);
					}
				}
				else
				{
					transform.parent.gameObject.SetActive(false);
				}
			}
		}
	}
}
