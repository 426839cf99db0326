/*
 * Patient status with explicit values; Healthy is the zero default.
 */
namespace Selrolor.Zombicide.Backend.Hospitals.Patients
{
    public enum BackendHospitalPatientSatus
    {
        Healthy = 0,
        Healing = 1,
        Waiting = 2,
    }
}
