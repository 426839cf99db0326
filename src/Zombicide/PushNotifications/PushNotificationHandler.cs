using System;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.PushNotifications {
    /// <summary>
    /// Keeps the push notifications of one part of the game scheduled, from its initialization by the loading until its disposal
    /// </summary>
    public abstract class PushNotificationHandler : MonoBehaviour, IDisposable {
        [Inject]
        protected IPushNotificationService pushNotificationService;

        /// <summary>
        /// Gets whether the handler is initialized
        /// </summary>
        public bool IsInitialized { get; private set; }

        public virtual void Initialize() {
            IsInitialized = true;
        }

        /// <summary>
        /// Schedules the notifications that the current state needs and removes the others
        /// </summary>
        public abstract void RefreshPushes();

        public virtual void Dispose() {
            IsInitialized = false;
        }
    }
}
