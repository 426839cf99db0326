/*
 * Turns promises into synchronous test steps: Await returns a value or asserts there was no error,
 * Refused asserts a rejection, and Count reads the user's free count of a catalog item. Handlers
 * are attached and the assertion runs at once, so only an outcome delivered before Then or Catch
 * returns is seen. A still pending promise therefore passes Await with a default result and fails
 * Refused.
 */
using System;
using RSG;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Inventories;
using Xunit;

namespace Zombicide.Tests.Economy
{
    public static class Backend
    {
        public static T Await<T>(IPromise<T> promise)
        {
            T result = default(T);
            Exception error = null;
            promise.Then(r => { result = r; }, e => { error = e; });
            Assert.Null(error);
            return result;
        }

        public static void Await(IPromise promise)
        {
            Exception error = null;
            promise.Then(() => { }, e => { error = e; });
            Assert.Null(error);
        }

        public static void Refused(IPromise promise)
        {
            Exception error = null;
            promise.Catch(e => { error = e; });
            Assert.NotNull(error);
        }

        public static void Refused<T>(IPromise<T> promise)
        {
            Exception error = null;
            promise.Catch(e => { error = e; });
            Assert.NotNull(error);
        }

        public static int Count(BackendData data, string label)
        {
            return data.Inventory.GetCatalogItemCount(label, BackendInventoryItemCountType.Free, BackendInventoryItemCountState.User);
        }
    }
}
