/*
 * Base for components that schedule push notifications through the injected service. Initialize
 * and Dispose only toggle IsInitialized; overrides that skip the base call leave that flag
 * unchanged.
 */
using System;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.PushNotifications {
    public abstract class PushNotificationHandler : MonoBehaviour, IDisposable {
        [Inject]
        protected IPushNotificationService pushNotificationService;

        public bool IsInitialized { get; private set; }

        public virtual void Initialize() {
            IsInitialized = true;
        }

        // Schedules the notifications the current state needs and removes the others
        public abstract void RefreshPushes();

        public virtual void Dispose() {
            IsInitialized = false;
        }
    }
}
