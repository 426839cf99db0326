/*
 * Reports whether the installed character is a team member.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.UI.Characters
{
	public class UICharacterIsTeamMember : UIAvailability<IBackendCharacter>
	{
		protected override void OnInstall(IBackendCharacter value)
		{
			base.OnInstall(value);

			var backendManager = Singleton<BackendManager>.Instance;

			// The backend team is added as an extra sender, so team changes also trigger this
			// check; this is skipped when there is no manager or no team.
			if (backendManager != null && backendManager.Data.Team != null)
			{
				AddSender(backendManager.Data.Team);
			}
		}

		protected override bool GetAvailability()
		{
			if (Data == null)
			{
				return false;
			}
			
			return Data.IsTeamMember;
		}
	}
}
