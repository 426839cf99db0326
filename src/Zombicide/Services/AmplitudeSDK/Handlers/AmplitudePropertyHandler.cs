using System;
using UnityEngine;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Handlers
{
    /// <summary>
    /// Component that keeps user properties of the analytics up to date, from its initialization by the loading until its disposal
    /// </summary>
    public abstract class AmplitudePropertyHandler : MonoBehaviour, IDisposable
    {
        /// <summary>
        /// Gets whether the handler is initialized
        /// </summary>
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
