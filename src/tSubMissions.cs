/*
 * Holds one sub-mission row as a bindable object. Each property setter stores its backing field
 * and raises PropertyChanged with the property's name, but only when the new value differs from
 * the stored one. Subscribers attach through the event directly or through
 * AddPropertyChangedInstance. The fkType and fkPresence keys and the tSubMissionTypes and
 * tbl_Presences objects are set independently, so changing one never updates the other.
 */
namespace Salary
{
    using System.ComponentModel.DataAnnotations.Schema;

    public class tSubMissions : System.ComponentModel.INotifyPropertyChanged
    {
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // The early return means that assigning a value already held, such as setting 5
                // when Id is already 5, raises no PropertyChanged event.
                if (_Id == value) return;
                _Id = value;
                OnPropertyChanged("Id");
            }
        }

        public int fkType
        {
            get
            {
                return _fkType;
            }
            set
            {
                if (_fkType == value) return;
                _fkType = value;
                OnPropertyChanged("fkType");
            }
        }

        public int fkPresence
        {
            get
            {
                return _fkPresence;
            }
            set
            {
                if (_fkPresence == value) return;
                _fkPresence = value;
                OnPropertyChanged("fkPresence");
            }
        }

        public System.TimeSpan Start
        {
            get
            {
                return _Start;
            }
            set
            {
                // TimeSpan.Equals compares tick counts, so two spans of equal length count as
                // unchanged and raise no event.
                if (System.TimeSpan.Equals(_Start, value)) return;
                _Start = value;
                OnPropertyChanged("Start");
            }
        }

        public System.TimeSpan End
        {
            get
            {
                return _End;
            }
            set
            {
                if (System.TimeSpan.Equals(_End, value)) return;
                _End = value;
                OnPropertyChanged("End");
            }
        }

        #region ModelBase

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Supports INotifyPropertyChanged interface.
        /// </summary>
        /// <param name="propertyName">The name of the property that is changed.</param>
        public virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // With no subscribers the event is null and nothing is raised. The setters pass their
            // names explicitly, so CallerMemberName fills in the name only when a caller omits it.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Adds or remove PropertyChanged event instance.
        /// </summary>
        /// <param name="func">Subscribed function.</param>
        /// <param name="isAdd">Indicates it func is added or not.</param>
        public void AddPropertyChangedInstance(System.ComponentModel.PropertyChangedEventHandler func, bool isAdd)
        {
            // Adding the same handler twice makes it run twice per change, and removing a handler
            // that was never added leaves the subscriber list unchanged.
            if (isAdd)
            {
                //add
                PropertyChanged += func;
            }
            else
            {
                //remove
                PropertyChanged -= func;
            }
        }


        #endregion

        private int _Id;
        private int _fkType;
        private int _fkPresence;
        private System.TimeSpan _Start;
        private System.TimeSpan _End;
        private tbl_Presences _tbl_Presences;
        private tSubMissionTypes _tSubMissionTypes;

        public virtual tbl_Presences tbl_Presences
        {
            get
            {
                return _tbl_Presences;
            }
            set
            {
                // object.Equals treats two nulls as equal and otherwise uses the referenced type's
                // Equals, so assigning the same instance again raises nothing.
                if (object.Equals(_tbl_Presences, value)) return;
                _tbl_Presences = value;
                OnPropertyChanged("tbl_Presences");
            }
        }

        public virtual tSubMissionTypes tSubMissionTypes
        {
            get
            {
                return _tSubMissionTypes;
            }
            set
            {
                if (object.Equals(_tSubMissionTypes, value)) return;
                _tSubMissionTypes = value;
                OnPropertyChanged("tSubMissionTypes");
            }
        }

    }
}
