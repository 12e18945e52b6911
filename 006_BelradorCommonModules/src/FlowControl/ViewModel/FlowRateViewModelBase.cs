/*
 * Mirrors the flow controller's published state as rounded, bindable properties for a view. The
 * constructor that takes an aggregator subscribes to FlowEvent unless it runs in the designer.
 * Each snapshot received is copied into the properties, and their setters raise the change notices
 * for the derived status strings.
 */
using Belrador.Common.Modules.FlowControl.Events;
using Belrador.Common.Modules.FlowControl.Interfaces;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;
using System;

namespace Belrador.Common.Modules.FlowControl.ViewModel
{
    public abstract class FlowRateViewModelBase : BelradorViewModelBase, IFlowRateViewModel
    {
        #region Fields

        private byte _Dac;
        private double _FlowRate;
        private double _FlowRateSetpoint;
        private bool _IsFlowing;
        private double _Volume;
        private double _VolumeSetpoint;
        private readonly int _RoundFlowTo;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Leaves _RoundFlowTo at 0, so flow values round to whole numbers, and subscribes to
        /// nothing.
        /// </summary>
        public FlowRateViewModelBase()
        {
        }

        public FlowRateViewModelBase(IEventAggregator eventAggregator, int roundFlowTo = 1) : base(eventAggregator)
        {
            _RoundFlowTo = roundFlowTo;

            if(IsDesignTime)
                return;

            SubscribeToEventAggregator(eventAggregator);

        }


        #endregion Constructors

        #region Public Properties
        public byte DAC
        {
            get { return _Dac; }
            private set
            {
                // The percentage and the PV status depend on DAC, so their notices are raised only
                // when DAC actually changes.
                if(SetProperty(ref _Dac, value))
                {
                    RaisePropertyChanged(nameof(DACPercentage));
                    RaisePropertyChanged(nameof(PVPercentStatus));
                }

            }
        }
        public int DACPercentage
        {
            get
            {
                if(IsDesignTime)
                    return 0;
                // Truncates rather than rounds: a DAC of 128 gives 50.19, shown as 50.
                return (int)((double)DAC / 255.0 * 100);
            }
        }

        public double FlowRate
        {
            // Rounds to _RoundFlowTo digits on read, while the stored value keeps full precision.
            get { return Math.Round(_FlowRate, _RoundFlowTo); }
            private set
            {
                SetProperty(ref _FlowRate, value);
                // Raised on every set, changed or not, because FlowDisplayStatus is built from
                // both flow values.
                RaisePropertyChanged("FlowDisplayStatus");
            }
        }

        public double FlowRateSetpoint
        {
            get { return Math.Round(_FlowRateSetpoint, _RoundFlowTo); }
            private set
            {
                SetProperty(ref _FlowRateSetpoint, value);
                RaisePropertyChanged("FlowDisplayStatus");
            }
        }

        public bool IsFlowing
        {
            get { return _IsFlowing; }
            private set
            {
                SetProperty(ref _IsFlowing, value);
            }
        }

        public string FlowDisplayStatus
        {
            get => string.Format("{0} ({1}) cc/min ", FlowRate, FlowRateSetpoint);
        }
        public string PVPercentStatus
        {
            get => string.Format("PV {0}% Open", DACPercentage);
        }
        public double Volume
        {
            // Volume and its setpoint always round to whole numbers, whatever _RoundFlowTo is.
            get { return Math.Round(_Volume, 0); }
            private set
            {

                SetProperty(ref _Volume, value);
            }
        }

        public double VolumeSetpoint
        {
            get { return Math.Round(_VolumeSetpoint, 0); }
            private set { SetProperty(ref _VolumeSetpoint, value); }
        }

        #endregion Public Properties

        #region Private Functions and Events

        private void OnFlowChanged(FlowChanged obj)
        {
            if (IsDesignTime)
                return;

            // Expects Data to be set; each field of the snapshot replaces the matching property.
            FlowRate = obj.Data.FlowRate;
            FlowRateSetpoint = obj.Data.FlowRateSetpoint;
            Volume = obj.Data.Volume;
            VolumeSetpoint = obj.Data.VolumeSetpoint;
            DAC = obj.Data.DAC;
            IsFlowing = obj.Data.IsFlowing;
        }

        private void SubscribeToEventAggregator(IEventAggregator eventAggregator)
        {
            // The null check is on the passed aggregator, but the subscription goes through the
            // base class's EventAggregator property.
            if (eventAggregator != null)
                EventAggregator.GetEvent<FlowEvent>().Subscribe(OnFlowChanged);

        }

        private void UnsubscribeFromEventAggregator()
        {
            if (EventAggregator != null)
                EventAggregator.GetEvent<FlowEvent>().Unsubscribe(OnFlowChanged);
        }


        #endregion Private Functions and Events
    }
}
