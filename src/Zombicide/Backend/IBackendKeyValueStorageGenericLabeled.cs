/*
 * Joins generic key-value storage and ILabel into one type without adding members.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend
{
    public interface IBackendKeyValueStorageGenericLabeled :
        IBackendKeyValueStorageGeneric, ILabel
    {
    }
}
