/*
 * Base for analytics property handler components; its virtual Initialize and Dispose only flip
 * IsInitialized.
 */
using System;
using UnityEngine;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Handlers
{
    public abstract class AmplitudePropertyHandler : MonoBehaviour, IDisposable
    {
        public bool IsInitialized { get; private set; }

        public virtual void Initialize()
        {
            this.IsInitialized = true;
        }

        public virtual void Dispose()
        {
            this.IsInitialized = false;
        }
    }
}
