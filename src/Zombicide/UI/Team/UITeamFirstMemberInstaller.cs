using UnityEngine;
using Selrolor.Zombicide.UI;
using System.Linq;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Team
{
    /// <summary>
    /// This Installer responsible for fill Character sensative UI elements with data of the first team member {<see cref="ICharacter"/>}
    /// </summary>
    public class UITeamFirstMemberInstaller : UIInstallerByBackend
    {
        public override void Refresh()
        {
            if(Db == null)
            {
                return;
            }
            var teamMemebers = Db.Team.Members;
            // First() throws on an empty team, so at least one member must exist when this
            // refreshes.
            var firstMember = teamMemebers.First();

            // Children receive only the first member, never the whole team.
            UIContainer<ICharacter>.InstallInChildren(this, firstMember);
        }
    }
}
