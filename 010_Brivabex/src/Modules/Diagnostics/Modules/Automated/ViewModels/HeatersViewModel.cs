/*
 * Tracks the latest diagnostic result for eight heater zones, each shown as an IndicatorViewModel
 * with a display label. Initialize creates all eight indicators and then subscribes to
 * HeaterResultEvent. Each published HeaterResultEventArgs is routed by its HeaterType to one
 * indicator, which takes the message and converts the status to an icon. Only the internal
 * constructor supplies an event aggregator, so the parameterless constructor at run time yields
 * indicators that stay at their initial state.
 */
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Enums;
using Brivabex.Modules.Diagnostics.Modules.Automated.Infrastructure.Events;
using System;
using System.ComponentModel;
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.Modules.Automated.ViewModels
{
    public class HeatersViewModel : BelradorViewModelBase, INotifyPropertyChanged
    {
        private IndicatorViewModel _FrontRotary;
        private IndicatorViewModel _BackRotary;
        private IndicatorViewModel _M1BulkHead;
        private IndicatorViewModel _M2BulkHead;
        private IndicatorViewModel _Module1;
        private IndicatorViewModel _Module2;
        private IndicatorViewModel _GCTransferLine;
        private IndicatorViewModel _SampleTransferLine;
        private IEventAggregator _EventAggregator;


        /// <summary>
        /// Design time returns before Initialize, leaving every indicator property null; at run
        /// time the indicators exist but SubscribeToEvents exits because no aggregator was given.
        /// </summary>
        public HeatersViewModel()
        {
            if (IsDesignTime)
                return;

            Initialize();
        }
        internal HeatersViewModel(IEventAggregator eventAggregator)
        {
            _EventAggregator = eventAggregator;
            Initialize();
        }

        /// <summary>
        /// The labels here are what the view shows and can differ from the enum names; for example
        /// HeaterTypes.GCTransferLine updates the indicator labelled "GC Xfer Line". The indicators
        /// must exist before SubscribeToEvents, since a result may arrive as soon as the
        /// subscription is in place.
        /// </summary>
        private void Initialize()
        {
            _FrontRotary = new IndicatorViewModel("Front Rotary");
            _BackRotary = new IndicatorViewModel("Back Rotary");
            _M1BulkHead = new IndicatorViewModel("M1 BulkHead");
            _M2BulkHead = new IndicatorViewModel("M2 BulkHead");
            _Module1 = new IndicatorViewModel("Module 1");
            _Module2 = new IndicatorViewModel("Module 2");
            _GCTransferLine = new IndicatorViewModel("GC Xfer Line");
            _SampleTransferLine = new IndicatorViewModel("Sample Xfer Line");
            SubscribeToEvents();
        }

        /// <summary>
        /// A null aggregator means no subscription, so the indicators keep the Active icon and no
        /// message.
        /// </summary>
        private void SubscribeToEvents()
        {
            if (_EventAggregator == null)
                return;

            // ThreadOption.UIThread makes the callback run on the UI thread, so indicator property
            // changes need no marshalling.
            _EventAggregator.GetEvent<HeaterResultEvent>().Subscribe(ResultOnCallBack, ThreadOption.UIThread);
        }

        /// <summary>
        /// Each HeaterTypes value has its own case; a value not listed matches nothing and the
        /// result is ignored. Passing obj to SetResult requires HeaterResultEventArgs to supply a
        /// Message and a Status through IResult.
        /// </summary>
        private void ResultOnCallBack(HeaterResultEventArgs obj)
        {
            switch (obj.HeaterType)
            {
                case HeaterTypes.M1BulkHead:
                    _M1BulkHead.SetResult(obj);
                    break;
                case HeaterTypes.M2BulkHead:
                    _M2BulkHead.SetResult(obj);
                    break;
                case HeaterTypes.Mod1:
                    _Module1.SetResult(obj);
                    break;
                case HeaterTypes.Mod2:
                    _Module2.SetResult(obj);
                    break;
                case HeaterTypes.FrontRotary:
                    _FrontRotary.SetResult(obj);
                    break;
                case HeaterTypes.BackRotary:
                    _BackRotary.SetResult(obj);
                    break;
                case HeaterTypes.GCTransferLine:
                    _GCTransferLine.SetResult(obj);
                    break;
                case HeaterTypes.SampleTransferLine:
                    _SampleTransferLine.SetResult(obj);
                    break;
            }
        }

        public IndicatorViewModel FrontRotary
        {
            get { return _FrontRotary; }
        }

        public IndicatorViewModel BackRotary
        {
            get { return _BackRotary; }
        }

        public IndicatorViewModel M1BulkHead
        {
            get { return _M1BulkHead; }
        }

        public IndicatorViewModel M2BulkHead
        {
            get { return _M2BulkHead; }
        }

        public IndicatorViewModel Module1
        {
            get { return _Module1; }
        }

        public IndicatorViewModel Module2
        {
            get { return _Module2; }
        }

        public IndicatorViewModel GCTransferLine
        {
            get { return _GCTransferLine; }
        }

        public IndicatorViewModel SampleTransferLine
        {
            get { return _SampleTransferLine; }
        }
    }
}
