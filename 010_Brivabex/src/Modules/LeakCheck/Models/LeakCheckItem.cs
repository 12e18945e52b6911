/*
 * Holds one leak-check position's readings and derives two display values from them: Elapsed from
 * the start and end times, and LeakPsid from the end and equilibration pressures. The item listens
 * to its own PropertyChanged, so a change to StartTime or EndTime also raises Elapsed. The
 * EndPressure and EquilibrationPressure setters raise LeakPsid themselves. Dispose removes the
 * self-subscription.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Belrador.Common.Modules.Sequence.Models;
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;

namespace Brivabex.Modules.LeakCheck.Models
{
    public class LeakCheckItem : SequenceItemBase, IFileModel<LeakCheckItem>, IShallowCloneable<LeakCheckItem>
    {
        #region Fields

        private double _EndPressure;
        private double _EquilibrationPressure;
        private double _EvacuationPressure;
        private int _Inlet;
        private int _Position;
        private double _PositionVoltage;
        private double _StartPressure;
        /// <summary>
        /// Set once by Dispose so that later calls do nothing.
        /// </summary>
        private bool _Disposed;

        #endregion Fields

        public LeakCheckItem() : base()
        {
            // Hooks the self-listener that turns StartTime and EndTime changes into an Elapsed
            // notification.
            SubscribeToEvents();
        }

        [XmlIgnore()]
        public TimeSpan Elapsed
        {
            get
            {
                // If either time is missing the result is a zero span, which
                // LeakCheckObjectDataSource uses to leave out items that have not run.
                if ((EndTime.HasValue) && (StartTime.HasValue))
                {
                    TimeSpan through = (TimeSpan)(EndTime.Value - StartTime.Value);
                    // Rebuilding from Hours, Minutes and Seconds drops milliseconds and whole
                    // days, so 1 day 2:03:04.6 becomes 02:03:04.
                    return new TimeSpan(through.Hours, through.Minutes, through.Seconds);
                }
                else
                {
                    return new TimeSpan();
                }
            }
        }

        [XmlIgnore()]
        public string LeakPsid
        {
            get
            {
                // The rise in pressure from equilibration to end, formatted with two decimals in
                // the current culture; for example 1.02 - 0.25 gives "0.77". It is recomputed on
                // every read and kept out of XML.
                return (EndPressure - EquilibrationPressure).ToString("N2");
            }
        }

        public double EndPressure
        {
            get
            {
                return _EndPressure;
            }

            set
            {
                // LeakPsid is re-raised only when SetProperty reports that the value changed.
                if (SetProperty(ref _EndPressure, value))
                    RaisePropertyChanged("LeakPsid");
            }
        }

        public double EquilibrationPressure
        {
            get
            {
                return _EquilibrationPressure;
            }

            set
            {
                // Works the same as EndPressure, since a change to either operand alters LeakPsid.
                if (SetProperty(ref _EquilibrationPressure, value))
                    RaisePropertyChanged("LeakPsid");
            }
        }

        public double EvacuationPressure
        {
            get
            {
                return _EvacuationPressure;
            }

            set
            {
                SetProperty(ref _EvacuationPressure, value);
            }
        }

        public int Inlet
        {
            get
            {
                return _Inlet;
            }

            set
            {
                SetProperty(ref _Inlet, value);
            }
        }

        public int Position
        {
            get
            {
                return _Position;
            }

            set
            {
                SetProperty(ref _Position, value);
            }
        }

        public double PositionVoltage
        {
            get
            {
                return _PositionVoltage;
            }

            set
            {
                SetProperty(ref _PositionVoltage, value);
            }
        }

        public double StartPressure
        {
            get
            {
                return _StartPressure;
            }

            set
            {
                SetProperty(ref _StartPressure, value);
            }
        }

        public void SetDefaultValues()
        {
        }

        /// <summary>
        /// MemberwiseClone copies field values only, so reference-type members are shared with the
        /// original.
        /// </summary>
        public LeakCheckItem ShallowClone()
        {
            return (LeakCheckItem)MemberwiseClone();
        }

        #region Private Methods

        private void SubscribeToEvents()
        {
            PropertyChanged += LeakCheckItemModel_PropertyChanged;
        }

        private void UnsubscribeFromEvents()
        {
            PropertyChanged -= LeakCheckItemModel_PropertyChanged;
        }

        #endregion Private Methods

        #region Event Handlers

        /// <summary>
        /// Only the two time properties are forwarded; any other property change is ignored here.
        /// </summary>
        private void LeakCheckItemModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("EndTime") || e.PropertyName.Equals("StartTime"))
            {
                RaisePropertyChanged("Elapsed");
            }
        }

        #endregion Event Handlers

        public override string ToString()
        {
            return $"Inlet: {Inlet} Position: {Position}";
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose() always passes true. A false argument would only mark the item disposed without
        /// unsubscribing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    UnsubscribeFromEvents();
                }

                _Disposed = true;
            }
        }

        #endregion IDisposable
    }
}
