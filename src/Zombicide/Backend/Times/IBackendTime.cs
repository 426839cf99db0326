/*
 * Initializable time source that exposes the current DateTime as Now.
 */
using Selrolor.Zombicide.Backend.Types;
using RSG;
using System;

namespace Selrolor.Zombicide.Backend.Times
{
    public interface IBackendTime :
        IInitializable
    {
        DateTime Now { get; }
    }
}
