/*
 * Before the first scene loads, Unity runs this to set the application id, platform address and a
 * multi-session provider on the service registry.
 */
using System;
using Selrolor.Playlive.Services;
using Selrolor.Zombicide.Constants;
using UnityEngine;

namespace Selrolor.Zombicide.Services.PlayliveSDK
{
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
