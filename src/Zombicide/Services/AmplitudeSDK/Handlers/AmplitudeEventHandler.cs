using UnityEngine;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Handlers
{
    /// <summary>
    /// Component that logs analytics events on what happens in the game
    /// </summary>
    public abstract class AmplitudeEventHandler : MonoBehaviour
    {
    }
}
