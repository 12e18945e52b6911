/*
 * Holds a single temperature value that changes when an M3ChangedEvent reaches OnChangeCallBack.
 * The setter is private, so after construction that event is the only way the value changes.
 */
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Events;
using Prism.Events;

namespace Brivabex.Infrastructure.ViewModels
{
    public class M3ViewModel : SubViewModelBase<M3ChangedEvent, M3ChangedEventArgs>
    {
        #region Fields

        private double _Temperature;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// This constructor passes no event aggregator and seeds 99, while the injected constructor
        /// starts at 0.
        /// </summary>
        public M3ViewModel() : base(null, true)
        {
            Temperature = 99;
        }

        internal M3ViewModel(IEventAggregator eventAggregator) : base(eventAggregator, true)
        {
            Temperature = 0;
        }

        #endregion Constructors

        #region Properties

        public double Temperature
        {
            get => _Temperature;
            private set => SetProperty(ref _Temperature, value);
        }

        #endregion Properties

        #region Overrides

        protected override void OnChangeCallBack(M3ChangedEventArgs e)
        {
            // The event's value replaces the temperature directly, and SetProperty raises a change
            // only when the value differs.
            Temperature = e.Value;
        }

        #endregion Overrides
    }
}
