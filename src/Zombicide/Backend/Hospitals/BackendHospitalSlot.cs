/*
 * Presents one hospital slot, numbered from 1, as a view that reads all its values from the
 * hospital when asked. Its patient comes from the hospital's worker for that number, and that read
 * also refreshes the hospital state. The hospital calls NotifyPropertyChanged on every slot
 * whenever its state changes.
 */
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Hospitals.Patients;

namespace Selrolor.Zombicide.Backend.Hospitals
{
    public class BackendHospitalSlot : BackendId, IBackendHospitalSlot
    {
        private readonly BackendHospital parent;

        public BackendHospitalSlot(BackendHospital parent, int number)
            : base(GetObjectPath(parent, number))
        {
            this.parent = parent;
            Number = number;
        }

        public bool IsAvailable
        {
            // Slots above the current level's slot count exist but are not available; for example,
            // slot 4 is unavailable when SlotsCount is 3.
            get { return parent.Level != null && Number <= parent.Level.SlotsCount; }
        }

        public bool IsEmpty
        {
            // Reads Patient, so checking IsEmpty also runs the hospital's state update.
            get { return Patient == null; }
        }

        public int Number { get; private set; }

        public IBackendHospitalPatient Patient
        {
            // Calls GetSlotPatient, which refreshes the hospital state and may save it before
            // returning the patient.
            get { return parent.GetSlotPatient(Number); }
        }

        public IBackendHospital Parent
        {
            get { return parent; }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
