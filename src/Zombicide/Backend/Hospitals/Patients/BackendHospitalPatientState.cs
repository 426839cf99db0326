/*
 * Plain value snapshot of a patient's damage, healing duration and status.
 */
namespace Selrolor.Zombicide.Backend.Hospitals.Patients
{
    public struct BackendHospitalPatientState
    {
        public int Damage;
        public int HealingDuration;
        public BackendHospitalPatientSatus Status;
    }
}
