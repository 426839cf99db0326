namespace Selrolor.Zombicide.UI.Characters.Levels
{
	using Selrolor.Zombicide.Backend;
	using Selrolor.Zombicide.Backend.Types;
	using Selrolor.Zombicide.Tools;
	using Selrolor.Zombicide.UI.DB.Trading;

	/// <summary>
	/// Executes related command only if another <see cref="ICharacter"/> is not in a update mode.
	/// </summary>
	public class UICharacterLevelTradePromisedAction : UIDbTradePromisedAction<ICharacterLevel>
	{
		/// <summary>
		/// Blocks an update trade of this level while any other character's level has an update
		/// pending or delivered. The check runs only for the default trade mode; every other case
		/// goes straight to the base.
		/// </summary>
		protected override void Execution()
		{
			if (this.Data == null)
			{
				return;
			}

			if (this.TradeOperation == TradeOperation.Update)
			{
				if (default(TradeMode) == this.TradeMode)
				{
					BackendManager manager = Singleton<BackendManager>.Instance;
					if (null == manager)
					{
						return;
					}

					var characters = manager.Data.Characters.Values;
					foreach (ICharacter character in characters)
					{
						var updatable = character.Level as IUpdatable;
						if (null == updatable)
						{
							continue;
						}

						// otherwise there will be a collision with reference to local Data variable
						if (updatable == this.Data as IUpdatable)
						{
							continue;
						}

						// Pending and Delivered both count as busy. Any other status lets the scan
						// go on to the next character.
						TradeStatus tradeStatus = updatable.GetUpdateState().Status;
						if (TradeStatus.Pending == tradeStatus || TradeStatus.Delivered == tradeStatus)
						{
							this.onExecutionNotAllowed.Invoke();
							return;
						}
					}
				}
			}

			base.Execution();
		}
	}
}
