/*
 * Declares a service class whose only member is an empty parameterless constructor.
 */
using RSG;
using BestHTTP;
using Belvinia.Entities;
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
