/*
 * Interface for a team: lists of current and required members, defining the team for a mission,
 * replacing one member with another, and an asynchronous member update.
 */
using RSG;
using Selrolor.Zombicide.Backend.Types;
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Missions;

namespace Selrolor.Zombicide.Backend.Teams
{
    public interface IBackendTeam :
        IInitializable,
        INotifyPropertyChanged
    {
        IList<ICharacter> Members { get; }
        IList<ICharacter> RequredMembers { get; }

        void DefineMissionTeam(IBackendMission mission);
        void ReplaceMember(ICharacter fromCharacter, ICharacter toCharacter);
        IPromise UpdateMembers();
    }
}
