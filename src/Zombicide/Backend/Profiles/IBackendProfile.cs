/*
 * Labeled key-value storage for profiles, typed against its catalog and itself, that adds a
 * creation time.
 */
using System;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend.Profiles
{
    public interface IBackendProfile :
        IBackendKeyValueStorage<IBackendProfilesCatalog, IBackendProfile>,
        IBackendKeyValueStorageGenericLabeled
    {
        DateTime Created { get; }
    }
}
