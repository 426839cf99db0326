/*
 * Chooses which error panel a loading screen shows by sorting the restarter's last exception into
 * a UIProjectRestarterErrorType. It also hands its serialized variants to the UISwitch base.
 */
using System;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.Purchases;
using UnityEngine;
using UnityEngine.Purchasing;
using Zenject;

namespace Selrolor.Zombicide.UI.Loading
{
    public enum UIProjectRestarterErrorType
    {
        NoError,
        ProjectRestarterError,
        InternetConnectionError,
        NotEnoughFreeSpaceError,
        MaintenanceOngoingError,
        PurchasingUnavailableError
    }

    public sealed class UIProjectRestarterErrorTypeSwitch : UISwitch<ProjectRestarter, UIProjectRestarterErrorType>
    {
        /// <summary>
        /// This non-generic subclass gives Unity a concrete type to serialize in the variants
        /// array.
        /// </summary>
        [Serializable]
        public sealed class UIProjectRestarterErrorTypeSwitchVarian : UISwitchVarian<UIProjectRestarterErrorType> { }

        [Inject(Optional = true)] private InternetConnection _internetConnection;
        [SerializeField] private UIProjectRestarterErrorTypeSwitchVarian[] _variants;


        /// <summary>
        /// Injection is optional, so value may be null. GetValue maps a null Data to NoError.
        /// </summary>
        [Inject]
        public override void Install([Inject(Optional = true)] ProjectRestarter value)
        {
            base.Install(value);
        }

        /// <summary>
        /// The checks run in order, so the specific exception types win. Any other exception maps
        /// to the generic ProjectRestarterError, and an IAP initialization failure for a reason
        /// other than PurchasingUnavailable falls through to it as well. No exception at all gives
        /// NoError.
        /// </summary>
        protected override UIProjectRestarterErrorType GetValue()
        {
            if (ReferenceEquals(Data, null))
            {
                return UIProjectRestarterErrorType.NoError;
            }
            else if (Data.LastExecption is NoInternetConnectionException)
            {
                return UIProjectRestarterErrorType.InternetConnectionError;
            }
            else if (Data.LastExecption is NotEnoughFreeSpaceException)
            {
                return UIProjectRestarterErrorType.NotEnoughFreeSpaceError;
            }
            else if (Data.LastExecption is IAPInitializationException && (Data.LastExecption as IAPInitializationException).FailureReason == InitializationFailureReason.PurchasingUnavailable)
            {
                return UIProjectRestarterErrorType.PurchasingUnavailableError;
            }
            else
            {
                return Data.LastExecption != null ? UIProjectRestarterErrorType.ProjectRestarterError : UIProjectRestarterErrorType.NoError;
            }
        }

        protected override UISwitchVarian<UIProjectRestarterErrorType>[] GetVariants()
        {
            return _variants;
        }
    }
}
