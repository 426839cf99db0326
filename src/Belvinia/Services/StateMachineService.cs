using RSG;
using BestHTTP;
using Belvinia.Entities;
using Playlive.Criteria;
using Belvinia.Request;

namespace Belvinia.Services
{
    public class StateMachineService
    {
        public StateMachineService()
        {
        }
    }
}
