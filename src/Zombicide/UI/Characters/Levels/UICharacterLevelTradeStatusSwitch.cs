/*
 * Character-level trade status switch that skips refreshes while inactive and always refreshes
 * when enabled again.
 */
namespace Selrolor.Zombicide.UI.Characters.Levels
{
	using Selrolor.Zombicide.Backend.Types;
	using Selrolor.Zombicide.UI.DB.Trading;

	/// <summary>
	/// Prevent refreshing for inactive
	/// </summary>
	public class UICharacterLevelTradeStatusSwitch : UIDbTradeStatusSwitch<ICharacterLevel>
	{
		protected override bool IsRefreshableInInactiveState()
		{
			return false;
		}

		protected override bool IsRefreshableOnEnable()
		{
			return true;
		}
	}
}
