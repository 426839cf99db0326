/*
 * Base MonoBehaviour for achievement handlers whose IsInitialized flag follows Initialize and
 * Dispose, so overrides call the base methods.
 */
using System;
using UnityEngine;

namespace Selrolor.Zombicide.Achivements
{
    // Initialized by the loading, disposed with the game
    public abstract class AchivementHandler : MonoBehaviour, IDisposable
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
