using System;
using Selrolor.Playlive.Services;
using Selrolor.Zombicide.Constants;
using UnityEngine;

namespace Selrolor.Zombicide.Services.PlayliveSDK
{
    /// <summary>
    /// Configures the Playlive registry for the game before the first scene loads
    /// </summary>
    public static class PlayliveRegistryInitializer
    {
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void Initialize()
        {
            Registry.ApplicationId = ConstantsPlaylive.APPLICATION_ID;
            Registry.PlatformURL = new Uri(ConstantsPlaylive.PLATFORM_URL);
            Registry.SessionProvider = new MultiSessionProvider();
        }
    }
}
