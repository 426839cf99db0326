/*
 * A mission variant that adds a query for the best immediate mission pass rewards as counted
 * currencies.
 */
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Missions
{
    public interface IBackendMissionScavenge :
        IBackendMission
    {
        IList<BackendItemCount<ICurrency>> GetMissionPassBestImmediateRewards();
    }
}
