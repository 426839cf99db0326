/*
 * Base view that holds one character level. Each new assignment points change notifications at it,
 * when it supports them, and refreshes.
 */
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters.Levels
{
	public class UICharacterLevel : UIPropertyChangedNotifiable, IUICharacterLevel
	{
		#region Variables

		#region Private Variables

		private ICharacterLevel characterLevel;

		#endregion

		#endregion


		#region IUICharacterLevel Implementation

		public virtual ICharacterLevel CharacterLevel
		{
			get
			{
				return characterLevel;
			}
			set
			{
				// Assigning the same level again does nothing, so there is no repeated
				// subscription or refresh.
				if (value == characterLevel)
				{
					return;
				}

				characterLevel = value;
				// A level that does not raise change notifications leaves the sender null.
				TargetSender = value as INotifyPropertyChanged;
				Refresh();
			}
		}

		#endregion


		#region IUIRefreshable Implementation

		public override void Dispose()
		{
			// Assigning null also clears the notification sender.
			CharacterLevel = null;
		}

		#endregion


		#region Unity

		protected override void Start()
		{
			base.Start();

			// Refreshes at start only when a level was assigned before the component started.
			if (CharacterLevel != null)
			{
				Refresh();
			}
		}

		#endregion
	}
}
