/*
 * Maps each in-game speech type to a float probability value.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend.IngameSpeeches
{
    public interface IBackendIngameSpeeches
    {
        Dictionary<ConstantsIngameSpeeches.Type, float> SpeechesProbabilities { get; }
    }
}
