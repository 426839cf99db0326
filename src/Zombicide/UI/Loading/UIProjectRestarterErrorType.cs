/*
 * Error categories for the project restarter; NoError is first and so has value 0, so a
 * default-initialized value reads as no error.
 */
namespace Selrolor.Zombicide.UI.Loading
{
    public enum UIProjectRestarterErrorType
    {
        NoError,
        GenericError,
        InternetConnectionError,
        NetworkError,
        SimultaneousSessionError,
        NotEnoughFreeSpaceError,
        ApplicationOutOfDateError,
        MaintenanceOngoingError,
        PurchasingUnavailableError
    }
}
