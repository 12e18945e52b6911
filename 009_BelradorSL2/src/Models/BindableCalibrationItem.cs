/*
 * Bundles a named calibration entry for binding: a display name, gain and zero setpoints, and a
 * value that raises change notification when it is set from within the assembly.
 */
namespace Belrador.SL2.Models
{
    using Belrador.SL2.Models.Base;
    using Belrador.MVVM.Models;
    using Prism.Events;
    using Prism.Mvvm;

    public class BindableCalibrationItem<TValue> : BindableBase, ICalibration<TValue>, IRefreshable
    {
        private TValue _Value;

        public BindableCalibrationItem(IEventAggregator eventAggregator, string name)
        {
            Name = name;
            // All three children get board number 0, with the name passed as both key and name.
            DisplayName = new DisplayName(eventAggregator, 0, name, name);
            Gain = new GainSetpoint(eventAggregator, 0, name, name);
            Zero = new ZeroSetpoint(eventAggregator, 0, name, name);
        }

        public string Name { get; private set; }

        public IComponentSetValue<string> DisplayName { get; private set; }

        public ICalibrationItem<int> Gain { get; }

        public ICalibrationItem<int> Zero { get; }

        public TValue Value
        {
            get { return _Value; }
            internal set { SetProperty(ref _Value, value); }
        }

        public void Refresh()
        {
        }
    }
}
