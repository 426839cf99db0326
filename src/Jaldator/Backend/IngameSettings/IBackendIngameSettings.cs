using System.Collections.Generic;

namespace Selrolor.Jaldator.Backend.IngameSettings
{
    public interface IBackendIngameSettings
    {
        Dictionary<string, int[]> AbilityUnlocks { get; }
    }
}
