/*
 * Per-ability UI data: index, unlock level, lock and upgrade flags, and the rank needed next.
 */
namespace Selrolor.Zombicide.UI.Characters.Abilities
{
	public struct UICharacterAbilityData
	{
		public int index;
		public int unlockLevel;
		public bool isLocked;
		public bool isToUpgrade;
        public int rankNeededForNextUpgrade;
	}
}
