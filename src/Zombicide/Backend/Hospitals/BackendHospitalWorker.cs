/*
 * Holds one hospital worker slot: the patient it is serving, if any, and a release time; the slot
 * counts as empty while no patient is set.
 */
using System;
using Selrolor.Zombicide.Backend.Hospitals.Patients;


namespace Selrolor.Zombicide.Backend.Hospitals
{
    public class BackendHospitalWorker
    {
        public BackendHospitalPatient Patient;
        public DateTime ReleaseTime;


        /// <summary>
        /// Patient defaults to null, so a worker built from a time alone starts empty.
        /// </summary>
        public BackendHospitalWorker(DateTime releaseTime, BackendHospitalPatient patient = null)
        {
            Patient = patient;
            ReleaseTime = releaseTime;
        }


        public bool IsEmpty
        {
            get { return (Patient == null); }
        }
    }
}
