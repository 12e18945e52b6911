/*
 * Reports the proportional valve and dilution valve DAC bytes, read by name from components fed by
 * AnalogOutEvent, and derives a status string for the proportional valve. It listens to its own
 * PropertyChanged, so a change to ProportionalValveDAC also raises a change for
 * ProportionalValveStatus.
 */
using Belrador.MVVM.Models.Base;
using Belrador.SL2.Models.Base;
using Belrador.SL2.ViewModels.Base;
using Belrador.SLX.Events;
using Brivabex.Infrastructure.Interfaces;
using Prism.Events;
using System.ComponentModel;

namespace Brivabex.Infrastructure.ViewModels
{
    public class ProportionalValveViewModel : ComponentsViewModelBase<AnalogOutEvent, AnalogOutEventArgs, byte>, IProportionalValve
    {
        #region  Fields

        private string _PropertyName;
        private string _PropertyNameStatus;

        #endregion Fields

        #region Constructors

        public ProportionalValveViewModel()
        {
            if (IsDesignTime)
            {
            }
        }

        internal ProportionalValveViewModel(IEventAggregator eventAggregator) : base(eventAggregator, typeof(IProportionalValve), false, 0)
        {
            if (IsDesignTime)
                return;

            // The two names are cached so the handler can compare against the DAC property name
            // and re-raise for the status property.
            _PropertyName = nameof(ProportionalValveDAC);
            _PropertyNameStatus = nameof(ProportionalValveStatus);
            PropertyChanged += ProportionalValveViewModel_PropertyChanged;
        }

        #endregion Constructors

        #region Properties

        public byte ProportionalValveDAC => GetComponent(nameof(ProportionalValveDAC)).Value;

        public string ProportionalValveStatus
        {
            get
            {
                // The byte is scaled against 0xFF (255), so the full byte range maps to 0–100
                // percent. Example: 128 gives 128 / 255 × 100 ≈ 50.2, shown as "128 50%" with the
                // N0 format. A value of 0 gives "0 0%" and 255 gives "255 100%".
                var tmpValveValue = (double)ProportionalValveDAC;
                var tmpDACBaseValue = 0xFF;
                var tmpValvePercentValue = (tmpValveValue / tmpDACBaseValue) * 100;
                return string.Format("{0} {1}%", ProportionalValveDAC, tmpValvePercentValue.ToString("N0"));
            }
        }

        #endregion Properties

        #region Private

        /// <summary>
        /// The status has no backing field, so without this relay, bindings to
        /// ProportionalValveStatus would not refresh when the DAC value changes.
        /// </summary>
        private void ProportionalValveViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName ==  _PropertyName)
                RaisePropertyChanged(_PropertyNameStatus);
        }

        #endregion Private

        /// <summary>
        /// DilutionValveDAC has no status relay; only the proportional valve gets a derived string.
        /// </summary>
        public byte DilutionValveDAC => GetComponent(nameof(DilutionValveDAC)).Value;
    }
}
