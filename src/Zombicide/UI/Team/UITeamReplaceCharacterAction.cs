/*
 * Replaces the installed team member, FromCharacter, with ToCharacter. The selection list sets
 * ToCharacter before it calls Execute. A member listed as required is never replaced; in that case
 * only the unavailable event fires.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI.Team {
	public class UITeamReplaceCharacterAction : UIAction<ICharacter> {
		#region Fields
		
		[SerializeField]
		private UnityEvent OnReplaceAvailiableAction;
		[SerializeField]
		private UnityEvent OnReplaceUnavailiableAction;

		#endregion Fields
		#region Properties

		public ICharacter FromCharacter {
			get { return Data; }
			// Assigning FromCharacter installs the character, so Data and FromCharacter always
			// match.
			set { Install(value); }
		}
		public ICharacter ToCharacter { get; set; }

		#endregion Properties
		#region Methods

		protected override void Execution()
		{
			var instance = Singleton<BackendManager>.Instance;
			if(null == instance)
			{
				return;
			}
			if(Data == null)
			{
				return;
			}
			var isRequired = instance.Data.Team.RequredMembers.Contains(FromCharacter);
	
			if(!isRequired)
			{
				// The backend replacement happens first, so the children then display the new
				// member, and listeners of the available event see the updated team.
				instance.Data.Team.ReplaceMember(FromCharacter, ToCharacter);
				UIContainer<ICharacter>.InstallInChildren(this, ToCharacter);
				OnReplaceAvailiableAction.Invoke();
			}
			else
			{
				OnReplaceUnavailiableAction.Invoke();
			}
		}
		#endregion Methods
	}
}
