/*
 * Applies the character normalizer and then the mission normalizer to an already initialized
 * BackendData, each starting only after the previous one resolves. It reports success through
 * IsInitialized and logs a failure while still returning the original promise, so the caller also
 * sees the rejection.
 */
using System;
using System.Runtime.CompilerServices;
using Selrolor.Playlive.Utils;
using RSG;
using Selrolor.Zombicide.Backend.Normalizers;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Backend
{
    public class BackendNormalizer : IInitializable
    {
        private readonly BackendData backendData;

        public BackendNormalizer(BackendData backendData)
        {
            this.backendData = backendData;
        }

        #region IInitializable

        public bool IsInitialized { get; private set; }

        public IPromise Initialize()
        {
            IsInitialized = false;
            IPromise result = null;
            // A null BackendData gives a rejected promise instead of a thrown exception.
            if (result == null && this.backendData == null)
            {
                result = Promise.Rejected(new InvalidOperationException("DB is not defined"));
            }
            if (result == null)
            {
                result =
                    Promise.Sequence(() => new BackendCharactersNormalizer(backendData).Initialize(),
                        () => new BackendMissionsNormalizer(backendData).Initialize());
            }
            result
                .Then(() =>
                {
                    IsInitialized = true;
                },
                    e =>
                    {
                        Debug.LogError(string.Format("[DB][Normalizers] Normalizing of DB failed with Error = {0}", e));
                    });
            return result;
        }
        #endregion
    }
}
