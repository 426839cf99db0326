/*
 * Empty base for analytics event handler components.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Handlers
{
    public abstract class AmplitudeEventHandler : MonoBehaviour
    {
    }
}
