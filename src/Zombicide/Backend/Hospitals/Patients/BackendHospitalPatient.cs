/*
 * Represents one character as a hospital patient, with an id path built from the hospital and the
 * character. Damage, healing duration and status come from a stored state. Each read first asks
 * the parent hospital to update state, so the value is refreshed before it is returned. SetState
 * stores a new state and raises a change event only when it differs from the stored one. The
 * patient also owns an instant-heal helper built from the same hospital, inventory and speedup
 * settings.
 */
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;


namespace Selrolor.Zombicide.Backend.Hospitals.Patients
{
    public class BackendHospitalPatient : BackendId, IBackendHospitalPatient
    {
        public BackendHospitalPatient
            (ICharacter character, BackendHospital parent,
            IBackendInventory inventory, BackendHospitalSpeedupSettings speedupSettings,
            BackendHospitalPatientState state = new BackendHospitalPatientState())
            : base(GetObjectPath(parent, character))
        {
            Character = character;
            this.parent = parent;
            InstantHeal = new BackendHospitalInstantHeal(this, parent, inventory, speedupSettings);

            // If the given state equals the field's default value, SetState returns early and the
            // field keeps that default.
            SetState(state);
        }


        private readonly BackendHospital parent;

        private BackendHospitalPatientState state;


        public ICharacter Character { get; private set; }


        public int Damage
        {
            get
            {
                RequestState();
                return state.Damage;
            }
        }


        public int HealingDuration
        {
            get
            {
                RequestState();
                return state.HealingDuration;
            }
        }


        public IBackendHospitalInstantHeal InstantHeal { get; private set; }


        public IBackendHospital Parent
        {
            get { return parent; }
        }


        public BackendHospitalPatientSatus Status
        {
            get
            {
                RequestState();
                return state.Status;
            }
        }


        private void RequestState()
        {
            if (parent != null)
            {
                // Gives the hospital a chance to recompute patient states before a value is read;
                // without a parent, the stored state is returned as it is.
                parent.UpdateState();
            }
        }


        public BackendHospitalPatientState GetState()
        {
            return state;
        }


        public void SetState(BackendHospitalPatientState state)
        {
            // All three fields are compared, so repeating an identical update raises no event.
            if ( (state.Status == this.state.Status) && (state.Damage == this.state.Damage)
                && (state.HealingDuration == this.state.HealingDuration) )
            {
                return;
            }


            this.state = state;

            switch (this.state.Status)
            {
            case BackendHospitalPatientSatus.Healthy:
                // A healthy patient is stored with zero damage and duration whatever values came
                // in; for example, Healthy with damage 5 is kept as damage 0.
                this.state.Damage = 0;
                this.state.HealingDuration = 0;
                break;
            }


            NotifyPropertyChanged();
        }


        #region INotifyPropertyChanged implementation


        public event PropertyChangedEventHandler PropertyChanged;


        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        #endregion
    }
}
