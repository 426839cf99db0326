using System;
using UnityEngine;

namespace Selrolor.Zombicide.Achivements
{
    /// <summary>
    /// Follows the game to update the progress of achievements, from its initialization by the loading until its disposal
    /// </summary>
    public abstract class AchivementHandler : MonoBehaviour, IDisposable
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
