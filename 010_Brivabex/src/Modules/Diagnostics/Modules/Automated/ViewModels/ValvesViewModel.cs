/*
 * View model that shows one labelled indicator per valve and updates them from ValveResultEvent
 * results. Initialize builds eight IndicatorViewModel objects and then subscribes. Callbacks
 * arrive on the UI thread, and ValveResultOnCallBack picks the indicator by the result's valve and
 * passes it the whole result. At design time nothing is built, so every indicator stays null.
 */
using Prism.Events;
using System;
using Brivabex.Infrastructure.Enums;
using Belrador.MVVM.ViewModels.Base;
using Belrador.MVVM.Events;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events;

namespace Brivabex.Modules.Diagnostics.Modules.Automated.ViewModels {
    public class ValvesViewModel : BelradorViewModelBase
    {
        private IndicatorViewModel _EvacRes;
        private IndicatorViewModel _GCSplit;
        private IndicatorViewModel _PumpIso;
        private IndicatorViewModel _ResIso;
        private IndicatorViewModel _EvacCtrl;
        private IndicatorViewModel _Inject;
        private IndicatorViewModel _PresIso;

        #region Events
        
        private readonly IEventAggregator _EventAggregator;

        #endregion

        private IndicatorViewModel _MasterCryo;

        /// <summary>
        /// Without an aggregator the indicators are still created, but SubscribeToEvents returns
        /// early, so nothing here feeds them results.
        /// </summary>
        public ValvesViewModel()
        {
            if (IsDesignTime) return;
            Initialize();
        }

        internal ValvesViewModel(IEventAggregator eventAggregator)
        {
            // Returns before storing the aggregator at design time, so the designer gets neither
            // indicators nor a subscription.
            if (IsDesignTime) return;
            _EventAggregator = eventAggregator;
            Initialize();
        }

        private void Initialize()
        {
            _EvacRes = new IndicatorViewModel("Evac.Res");
            _GCSplit = new IndicatorViewModel("GCSplit");
            _PumpIso = new IndicatorViewModel("Pump Iso.");
            _ResIso = new IndicatorViewModel("Res.Iso");
            _EvacCtrl = new IndicatorViewModel("Evac.Ctrl");
            _Inject = new IndicatorViewModel("Inject");
            _PresIso = new IndicatorViewModel("Pres.Iso");
            _MasterCryo = new IndicatorViewModel("Master Cryo");

            // Runs after all indicators exist, because a published result can reach the callback
            // as soon as the subscription is made.
            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            if (_EventAggregator == null) return;
            // ThreadOption.UIThread has Prism marshal each callback onto the UI thread, so
            // SetResult runs where bound indicators live. This overload holds the subscriber by a
            // weak reference, so the subscription does not keep this view model alive.
            _EventAggregator.GetEvent<ValveResultEvent>().Subscribe(ValveResultOnCallBack, ThreadOption.UIThread);
        }

        private void ValveResultOnCallBack(ValveResultEventArgs obj)
        {
            // The unused ports and C2McctsFan fall into empty cases and are ignored. A value with
            // no case is also dropped, since there is no default branch. For example, a result for
            // EvacReservoir goes to the Evac.Res indicator.
            switch(obj.Valve)
            {
                case ValveTypes.ResIsoValve:
                    _ResIso.SetResult(obj);
                    break;
                case ValveTypes.PumpIsoValve:
                    _PumpIso.SetResult(obj);
                    break;
                case ValveTypes.InjectGas:
                    _Inject.SetResult(obj);
                    break;
                case ValveTypes.Unused4v4:
                    break;
                case ValveTypes.EvacControlValve:
                    _EvacCtrl.SetResult(obj);
                    break;
                case ValveTypes.PressureFillGasValve:
                    _PresIso.SetResult(obj);
                    break;
                case ValveTypes.C2McctsFan:
                    break;
                case ValveTypes.MasterCryoValve:
                    _MasterCryo.SetResult(obj);
                    break;
                case ValveTypes.GCSplitValve:
                    _GCSplit.SetResult(obj);
                    break;
                case ValveTypes.EvacReservoir:
                    _EvacRes.SetResult(obj);
                    break;
                case ValveTypes.Unused6v3:
                    break;
                case ValveTypes.Unused6v4:
                    break;
            }
        }

        /// <summary>
        /// Read-only access to the indicator built in Initialize; the same instance is returned for
        /// the view model's lifetime.
        /// </summary>
        public IndicatorViewModel EvacRes
        {
            get { return _EvacRes; }
        }

        public IndicatorViewModel PresIso
        {
            get { return _PresIso; }
        }

        public IndicatorViewModel EvacCtrl
        {
            get { return _EvacCtrl; }
        }

        public IndicatorViewModel Inject
        {
            get { return _Inject; }
        }

        public IndicatorViewModel ResIso
        {
            get { return _ResIso; }
        }

        public IndicatorViewModel PumpIso
        {
            get { return _PumpIso; }
        }

        public IndicatorViewModel GCSplit
        {
            get { return _GCSplit; }
        }
    }

}
