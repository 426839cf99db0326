/*
 * Lets a handler choose its loading progress part by a reason string set in the inspector. An
 * empty string, or one whose constants lookup returns information with a null Reason, yields the
 * default information instead.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Loading {
    public abstract class GenericProgressiveLoaderHandler : Selrolor.Zombicide.Loading.LoaderHandler {
        [SerializeField]
        private string loaderPartReason;
        private Coroutine trackingLoaderProgressCoroutine;

        protected override Selrolor.Zombicide.Loading.Progress.LoaderProgressPartInformation LoaderProgressPartGetInformation() {
            if (string.IsNullOrEmpty(loaderPartReason)) {
                return default(Selrolor.Zombicide.Loading.Progress.LoaderProgressPartInformation);
            }
            Selrolor.Zombicide.Loading.Progress.LoaderProgressPartInformation information = Selrolor.Zombicide.Constants.ConstantsLoading.GetLoaderProgressPartInformation(loaderPartReason);
            if (information.Reason == null) {
                return default(Selrolor.Zombicide.Loading.Progress.LoaderProgressPartInformation);
            }
            return information;
        }
    }
}
