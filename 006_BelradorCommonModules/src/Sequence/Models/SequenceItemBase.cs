/*
 * Serializable, bindable base model for one item of a sequence, holding identity, notes, status,
 * start and end times, and error and warning text. Setters go through SetProperty. The change
 * hooks raise the computed display properties EndTimeString, TotalRunTime, StartTimeString and
 * StatusString, which have no fields of their own. IsEmpty recognizes a blank item after
 * deserialization, Clear resets one unless it is running, and CopyValues and ShallowClone
 * duplicate items.
 */
using Belrador.Common.Modules.Sequence.Enums;
using System;
using System.Xml.Serialization;

namespace Belrador.Common.Modules.Sequence.Models
{
    [Serializable()]
    public abstract class SequenceItemBase : MVVM.Models.Base.CollectionItemBase, ISequenceItem
    {
        #region Fields

        private DateTime? _EndTime;
        private string _Error;
        private string _Id;
        private bool _IsEnabled;
        private bool _IsSelected;
        private string _Name;
        private string _Notes;
        private string _SequenceId;
        private DateTime? _StartTime;
        private SequenceStatus _Status;
        private string _Warnings;

        #endregion Fields

        #region Properties

        public DateTime? EndTime
        {
            get { return _EndTime; }
            set
            {
                SetProperty(ref _EndTime, value, () => OnEndTimeChanged());
            }
        }

        /// <summary>
        /// EndTimeString and TotalRunTime are computed from EndTime, so an override that skips this
        /// base call stops their refresh notifications.
        /// </summary>
        protected virtual void OnEndTimeChanged()
        {
            RaisePropertyChanged("EndTimeString");
            RaisePropertyChanged("TotalRunTime");
        }

        protected virtual void OnIsSelectedChanged()
        {
        }

        public string EndTimeString { get { return EndTime?.ToString() ?? string.Empty; } }

        #endregion Properties

        #region Methods

        public virtual void CopyValues(SequenceItemBase copyFrom)
        {
            if (copyFrom == null) return;

            // Only identity and text fields are copied; status, times, error and warnings stay as
            // they were, and IsEnabled is set to true whatever the source holds.
            ID = copyFrom.ID;
            SequenceID = copyFrom.SequenceID;
            Name = copyFrom.Name;
            Notes = copyFrom.Notes;
            IsEnabled = true;
        }

        public string Error
        {
            get { return _Error; }
            set { SetProperty(ref _Error, value, "Error"); }
        }

        public string ID
        {
            get { return _Id; }
            set { SetProperty(ref _Id, value, "ID"); }
        }

        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set { SetProperty(ref _IsEnabled, value, "IsEnabled"); }
        }

        /// <summary>
        /// Used after a deserialization, check if all of the for information is not entered then return empty.
        /// </summary>
        /// <returns></returns>
        public virtual bool IsEmpty()
        {
            // ID and IsEnabled are not checked, so an item with only an ID set still counts as
            // empty.
            if (Status != SequenceStatus.Blank) return false;
            else if (!string.IsNullOrWhiteSpace(SequenceID)) return false;
            else if (!string.IsNullOrWhiteSpace(Name)) return false;
            else if (!string.IsNullOrWhiteSpace(Notes)) return false;
            else if (!string.IsNullOrWhiteSpace(Error)) return false;
            else if (!string.IsNullOrWhiteSpace(Warnings)) return false;
            else if (StartTime.HasValue) return false;
            else if (EndTime.HasValue) return false;
            else return true;
        }

        /// <summary>
        /// XmlIgnore keeps selection out of XML serialization, so it is not saved or restored with
        /// the item.
        /// </summary>
        [XmlIgnore]
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                SetProperty(ref _IsSelected, value, () => OnIsSelectedChanged());
            }
        }

        public string Name
        {
            get { return _Name; }
            set { SetProperty(ref _Name, value, "Name"); }
        }

        public string Notes
        {
            get { return _Notes; }
            set { SetProperty(ref _Notes, value, "Notes"); }
        }

        public string SequenceID
        {
            get { return _SequenceId; }
            set { SetProperty(ref _SequenceId, value, "SequenceID"); }
        }

        public DateTime? StartTime
        {
            get { return _StartTime; }
            set { SetProperty(ref _StartTime, value, () => OnStartTimeChanged()); }
        }

        protected virtual void OnStartTimeChanged()
        {
            RaisePropertyChanged("StartTimeString");
        }

        public virtual string StartTimeString
        {
            get { return StartTime?.ToString() ?? string.Empty; }
        }

        public SequenceStatus Status
        {
            get { return _Status; }
            set
            {
                SetProperty(ref _Status, value, () => OnStatusChanged());
            }
        }

        protected virtual void OnStatusChanged()
        {
            RaisePropertyChanged("StatusString");
        }

        public virtual void Clear()
        {
            // A running item is left untouched; otherwise every field is reset and IsEnabled
            // returns to true, which leaves the item in the state IsEmpty reports as empty.
            if (Status == SequenceStatus.Running) return;
            Status = SequenceStatus.Blank;
            IsEnabled = true;
            Name = null;
            Notes = null;
            Warnings = null;
            SequenceID = null;
            Error = null;
            EndTime = null;
            StartTime = null;
            ID = null;
        }

        public string StatusString
        {
            get
            {
                // Blank shows as an empty string; any other status shows its enum name.
                if (_Status == SequenceStatus.Blank) return string.Empty;
                else return _Status.ToString();
            }
        }

        public string TotalRunTime
        {
            get
            {
                if (StartTime.HasValue && EndTime.HasValue)
                {
                    // Elapsed minutes to two decimals: start 10:00:00 and end 10:01:30 give
                    // "1.50", with the separator set by the current culture. The result is empty
                    // until both times are set.
                    return EndTime.Value.Subtract(StartTime.Value).TotalMinutes.ToString("N2");
                }
                return string.Empty;
            }
        }

        public string Warnings
        {
            get { return _Warnings; }
            set { SetProperty(ref _Warnings, value, "Warnings"); }
        }

        public SequenceItemBase ShallowClone()

        {
            // MemberwiseClone copies each field value into a new object of the same runtime type;
            // referenced objects are shared with the original.
            return (SequenceItemBase)this.MemberwiseClone();
        }

        public override string ToString()
        {
            // Reads the fields directly, so a null ID or Name prints as empty text.
            return string.Format("ID: {0} Name: {1}", _Id, _Name);
        }

        #endregion Methods
    }
}
