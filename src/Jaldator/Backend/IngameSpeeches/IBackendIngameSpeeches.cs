using System.Collections.Generic;
using Selrolor.Jaldator.Constants;

namespace Selrolor.Jaldator.Backend.IngameSpeeches
{
    public interface IBackendIngameSpeeches
    {
        Dictionary<ConstantsIngameSpeeches.Type, float> SpeechesProbabilities { get; }
    }
}
