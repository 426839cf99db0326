/*
 * Holds an updatable character level, uses it as the change-notification source, and refreshes
 * whenever a different level is assigned or at start.
 */
namespace Selrolor.Zombicide.UI.Characters.Levels
{
	using Backend.Types;
	using UnityEngine;

	public class UICharacterLevelUpdatable : UIPropertyChangedNotifiable, IUICharacterLevel
	{
		private ICharacterLevelUpdatable characterLevel;

		ICharacterLevel IUICharacterLevel.CharacterLevel
		{
			get { return this.CharacterLevel; }
			// A level that is not updatable is stored as null.
			set { this.CharacterLevel = value as ICharacterLevelUpdatable; }
		}

		public virtual ICharacterLevelUpdatable CharacterLevel
		{
			get { return this.characterLevel; }

			set
			{
				// Assigning the same level again skips the refresh.
				if (value == this.characterLevel)
				{
					return;
				}

				this.characterLevel = value;
				this.TargetSender = value;

				this.Refresh();
			}
		}

		public override void Dispose()
		{
			// Going through the setter also clears TargetSender and refreshes.
			this.CharacterLevel = null;
		}

		protected override void Start()
		{
			base.Start();

			if (this.CharacterLevel != null)
			{
				this.Refresh();
			}
		}
	}
}
