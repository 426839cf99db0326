/*
 * Shows how many ranks the ability's next upgrade needs, and hides its own game object when that
 * count is zero.
 */
namespace Selrolor.Zombicide.UI.Characters.Abilities
{
	public class UICharacterAbilityNextRankNeededToUpgrade : UITextView<UICharacterAbilityData>
	{
		public override void Refresh()
		{
			int count = Data.rankNeededForNextUpgrade;

			if (count == 0)
			{
				gameObject.SetActive(false);
			}
			else
			{
				gameObject.SetActive(true);
				FormatText(count);
			}
		}
	}
}
