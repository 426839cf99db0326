/*
 * Shows the price count of the character level's next update for the configured trade mode.
 */
namespace Selrolor.Zombicide.UI.Characters.Levels
{
	using Selrolor.Zombicide.Backend.Types;
	using UnityEngine;
	using UnityEngine.UI;

	public class UICharacterLevelUpdateCost : UICharacterLevel
	{
		public override void Refresh()
		{
			base.Refresh();

			// The text is left unchanged when the text, level, next update or price is missing.
			if (this.uiText != null && this.CharacterLevel != null)
				{
					ICharacterLevelUpdatable updatable = CharacterLevel as ICharacterLevelUpdatable;
					ICharacterLevelUpdate levelUpdate = updatable != null ? updatable.NextUpdate : null;

					if (levelUpdate != null)
					{
						IPrice price = levelUpdate.GetBuyPrice(this.updateMode);
						if (price != null)
						{	
							this.uiText.Format(price.Count);
						}
					}
				}
		}

		protected override void Start()
		{
			// Falls back to a Text on the same object before the base start runs.
			if (null == this.uiText)
			{
				this.uiText = this.GetComponent<Text>();
			}
			base.Start();
		}

		[SerializeField] private TradeMode updateMode;
		[SerializeField] private Text uiText;
	}
}
