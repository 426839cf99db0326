using System;
using RentaBex.Common.Plugin.Manager.Event;

namespace RentaBex.Common.Plugin.Tests.Mocks
{
    public class InstantEventManager : IEventManager
    {
        public InstantEventManager()
        {
        }

        public void QueueEvent(Action action)
        {
            // Exceptions thrown by the action reach the caller directly.
            action();
        }

        public void QueueEvent<T>(Action<T> action, T parameter)
        {
            action(parameter);
        }

        public void QueueEvent<T1, T2>(Action<T1, T2> action, T1 parameter1, T2 parameter2)
        {
            action(parameter1, parameter2);
        }
    }
}
