/*
 * Tracks the latest diagnostic result for two pressure sensors, Reservoir and System, as
 * IndicatorViewModel instances. Initialize creates both indicators and subscribes to
 * PressureSensorResultEvent, whose handler routes each result by PressureSensorType to the
 * matching indicator. Only the internal constructor supplies an aggregator, so the parameterless
 * constructor at run time yields indicators that stay at their initial state.
 */
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events;
using System;
using System.ComponentModel;
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.Modules.Automated.ViewModels
{
    public class PressureSensorViewModel : BelradorViewModelBase, INotifyPropertyChanged
    {
        private IndicatorViewModel _Reservoir;

        private IndicatorViewModel _System;

        private IEventAggregator _EventAggregator;

        /// <summary>
        /// Design time returns early and leaves both indicator properties null.
        /// </summary>
        public PressureSensorViewModel()
        {
            if (IsDesignTime)
                return;

            Initialize();
        }

        internal PressureSensorViewModel(IEventAggregator eventAggregator)
        {
            _EventAggregator = eventAggregator;
            Initialize();
        }

        private void Initialize()
        {
            _Reservoir = new IndicatorViewModel("Reservoir");
            _System = new IndicatorViewModel("System");
            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            if (_EventAggregator == null)
                return;

            // ThreadOption.UIThread makes the handler run on the UI thread; one handler covers
            // both sensors, despite its name.
            _EventAggregator.GetEvent<PressureSensorResultEvent>().Subscribe(SystemResultOnCallBack, ThreadOption.UIThread);
        }

        /// <summary>
        /// A PressureSensorType other than Reservoir or System matches no case and the result is
        /// dropped.
        /// </summary>
        private void SystemResultOnCallBack(PressureSensorResultEventArgs obj)
        {
            switch (obj.PressureSensorType)
            {
                case PressureSensorTypes.Reservoir:
                    _Reservoir.SetResult(obj);
                    break;
                case PressureSensorTypes.System:
                    _System.SetResult(obj);
                    break;
            }
        }

        public IndicatorViewModel Reservoir
        {
            get { return _Reservoir; }
        }

        public IndicatorViewModel System
        {
            get { return _System; }
        }
    }
}
