/*
 * Shows how long the character level's next update takes in the configured trade mode, and leaves
 * the text unchanged when any link is missing.
 */
namespace Selrolor.Zombicide.UI.Characters.Levels
{
	using System;
	using Selrolor.Zombicide.Backend.Types;
	using UnityEngine;
	using UnityEngine.UI;

	public class UICharacterLevelUpdateDuration : UICharacterLevel
	{
		public override void Refresh()
		{
			base.Refresh();

			if (this.uiText != null && this.CharacterLevel != null)
			{
				ICharacterLevelUpdate levelUpdate = (this.CharacterLevel as ICharacterLevelUpdatable)?.NextUpdate;

				if (levelUpdate != null)
				{
					IPrice price = levelUpdate.GetBuyPrice(this.updateMode);
					if (price != null)
					{
						// UpdateDuration is taken as whole seconds, so 90 becomes a TimeSpan of 1
						// minute 30 seconds.
						this.uiText.Format(new TimeSpan(price.UpdateDuration * TimeSpan.TicksPerSecond));
					}
				}
			}
		}

		protected override void Start()
		{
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
