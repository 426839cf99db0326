/*
 * Maps string keys to int arrays of ability unlock values.
 */
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.IngameSettings
{
    public interface IBackendIngameSettings
    {
        Dictionary<string, int[]> AbilityUnlocks { get; }
    }
}
