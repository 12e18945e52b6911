/*
 * Tracks the latest diagnostic result for three cryo channels, each shown as an IndicatorViewModel
 * the view binds to. Initialize builds the three indicators and then subscribes to CryoResultEvent
 * on the event aggregator. Each published CryoResultEventArgs is routed by its Mod value to the
 * matching indicator, which updates its message and status icon. Only the internal constructor
 * supplies an aggregator, so an instance built with the parameterless constructor at run time has
 * indicators that stay at their initial state.
 */
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events;
using System.ComponentModel;
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.Modules.Automated.ViewModels
{
    public class CryoViewModel : BelradorViewModelBase, INotifyPropertyChanged
    {
        private IndicatorViewModel _Cryo1;
        private IndicatorViewModel _Cryo2;
        private IndicatorViewModel _Cryo3;
        private IEventAggregator _EventAggregator;

        /// <summary>
        /// In the designer this returns early, so the three indicator properties are null; at run
        /// time it builds them but subscribes to nothing because _EventAggregator is still null.
        /// </summary>
        public CryoViewModel()
        {
            if (IsDesignTime)
                return;

            Initialize();
        }
        internal CryoViewModel(IEventAggregator eventAggregator)
        {
            _EventAggregator = eventAggregator;
            Initialize();
        }

        private void Initialize()
        {
            _Cryo1 = new IndicatorViewModel("Cryo1");
            _Cryo2 = new IndicatorViewModel("Cryo2");
            _Cryo3 = new IndicatorViewModel("Cryo3");
            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            if (_EventAggregator == null)
                return;

            _EventAggregator.GetEvent<CryoResultEvent>().Subscribe(ResultOnCallBack, ThreadOption.UIThread);
        }

        /// <summary>
        /// Subscribed with ThreadOption.UIThread, so indicator changes happen on the UI thread; a
        /// Mod value other than Cryo1, Cryo2 or Cryo3 matches no case and is dropped.
        /// </summary>
        private void ResultOnCallBack(CryoResultEventArgs obj)
        {
            switch (obj.Mod)
            {
                case CryoTypes.Cryo1:
                    _Cryo1.SetResult(obj);
                    break;
                case CryoTypes.Cryo2:
                    _Cryo2.SetResult(obj);
                    break;
                case CryoTypes.Cryo3:
                    _Cryo3.SetResult(obj);
                    break;
            }
        }

        public IndicatorViewModel Cryo1
        {
            get { return _Cryo1; }
        }

        public IndicatorViewModel Cryo2
        {
            get { return _Cryo2; }
        }

        public IndicatorViewModel Cryo3
        {
            get { return _Cryo3; }
        }
    }
}
