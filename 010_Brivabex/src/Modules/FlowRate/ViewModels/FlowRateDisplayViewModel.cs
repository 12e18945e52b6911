/*
 * Shows the flow-rate readings of an inner FlowRateViewModel in a steadier form. It listens to the
 * inner model's PropertyChanged. Flow-rate changes are summed, and every fourth reading is
 * averaged, rounded and pulled toward the setpoint before being shown. Volume changes are shown as
 * a held maximum that drops only on a fall of more than 1. Every other property name is raised
 * again so the pass-through properties refresh. The clear-display callback zeroes the shown rate
 * and the pending readings.
 */
using System;
using System.ComponentModel;

using Telerik.Windows.Controls;

using Belrador.Common.Functions.Formats.Numerics;
using Belrador.Common.Modules.FlowControl.Events;
using Belrador.Common.Modules.FlowControl.Interfaces;
using Belrador.MVVM.ViewModels.Base;

using Prism.Events;

namespace Brivabex.Modules.FlowRate.ViewModels
{
    public sealed class FlowRateDisplayViewModel : SubViewModelBase<ClearFlowRateDisplayEvent,ClearFlowRateDisplayEventArgs>, IFlowRateViewModel
    {
        private const double NUM_READINGS_BEFORE_AVERAGING = 4.0;
        private const int PLUS_OR_MINUS_VARIANCE = 3;

        private readonly FlowRateViewModel _FlowRateViewModel;
        private readonly bool _IsReady;

        /// <summary>
        /// This constructor creates an inner model without an event aggregator and never
        /// subscribes, so the shown FlowRate and Volume stay at 0.
        /// </summary>
        public FlowRateDisplayViewModel()
            : base(null, true)
        {
            _FlowRateViewModel = new FlowRateViewModel();
            _IsReady = true;


            if (IsDesignTime) { return; }
        }

        internal FlowRateDisplayViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, true)
        {

            // At design time this returns before creating the inner model, so _IsReady stays false
            // and the clear callback does nothing.
            if (IsDesignTime) { return; }

            _FlowRateViewModel = new FlowRateViewModel(eventAggregator);

            _IsReady = true;

           SubscribeToEvents();
        }

        public byte DAC { get { return _FlowRateViewModel.DAC; } }
        public int DACPercentage { get { return _FlowRateViewModel.DACPercentage; } }
        /// <summary>
        /// Gives the interface the averaged, clamped integer rate, not the raw reading.
        /// </summary>
        double IFlowRateViewModel.FlowRate { get { return Convert.ToDouble(FlowRate); } }
        public double FlowRateSetpoint { get { return _FlowRateViewModel.FlowRateSetpoint; } }
        public double VolumeSetpoint { get { return _FlowRateViewModel.VolumeSetpoint; } }
        public bool IsFlowing { get { return _FlowRateViewModel.IsFlowing; } }

        private int _FlowRate;
        public int FlowRate
        {
            get
            {
                return _FlowRate;
            }
            private set
            {
                SetProperty(ref _FlowRate, value);
            }
        }

        private double _FlowRateAggregate;
        private int _FlowRateCount;

        private double _MaxVolume;
        private double _Volume;
        public double Volume
        {
            get
            {
                return _Volume;
            }
            set
            {
                SetProperty(ref _Volume, value);
            }
        }

        protected override void OnChangeCallBack(ClearFlowRateDisplayEventArgs e)
        {
            // Resets the shown rate and drops the readings collected so far, so the next average
            // starts from four new ones.
            if (!_IsReady) { return; }

              FlowRate = 0;
              ClearFlowRateCountAndAggregate();
        }

        private void _FlowRateViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            if (e.PropertyName == "FlowRate") { UpdateFlowRate(); return; }
            if (e.PropertyName == "Volume") { UpdateDisplayedVolume(); return; }

            RaisePropertyChanged(e.PropertyName);
        }

        private void AddFlowRateToAggregate(double flowRate)
        {
            _FlowRateAggregate += flowRate;
            _FlowRateCount++;
        }

        private void ClearFlowRateCountAndAggregate()
        {
            _FlowRateAggregate = 0;
            _FlowRateCount = 0;
        }

        private int GetAverageFlowRate()
        {
            try
            {
                if(_FlowRateCount <= 0) { return 0; }

                // Convert.ToInt32 rounds to nearest with ties to even: 402 over 4 is 100.5 and
                // gives 100, while 403 over 4 gives 101. A NaN or out-of-range average throws, and
                // the catch returns 0.
                return Convert.ToInt32(_FlowRateAggregate / _FlowRateCount); 
            }
            catch
            {
                return 0;
            }
        }

        private bool GetCanFlowRatesBeAveraged()
        {
            // The count is cleared after every display update, so the shown rate changes only on
            // every fourth reading.
            if (_FlowRateCount >= NUM_READINGS_BEFORE_AVERAGING) { return true; }

            return false;
        }

        private int GetClampedFlowRate(int actual)
        {
            int setpoint = 0;
            // If the setpoint can't be converted, it stays 0 and readings are clamped toward 0.
            try { 
                setpoint = Convert.ToInt32(FlowRateSetpoint);
            } catch {}


            int variance = Math.Abs(actual - setpoint);
            // With setpoint 100, an average of 102 shows 100, 110 shows 107 and 90 shows 93.
            // Values outside the band are moved 3 toward the setpoint.
            if (variance <= PLUS_OR_MINUS_VARIANCE) { return setpoint; }

            if(actual > setpoint)
            {
                return actual - PLUS_OR_MINUS_VARIANCE;
            }

            return actual + PLUS_OR_MINUS_VARIANCE;
        }

        private void UpdateDisplayedFlowRate()
        {
            int averageFlowRate = GetAverageFlowRate();

            int clampedValue = GetClampedFlowRate(averageFlowRate);

            FlowRate = clampedValue;            

            ClearFlowRateCountAndAggregate();
        }

        private void UpdateDisplayedVolume()
        {
            double volume = _FlowRateViewModel.Volume;

            // With 50.0 held, a reading of 49.5 still shows 50.0, while 48.7 (more than 1 lower)
            // replaces it. Any higher reading is taken at once.
            if (volume > _MaxVolume) { _MaxVolume = volume; }
            else {

                double variance =  _MaxVolume - volume;

                if(variance > 1) { _MaxVolume = volume; }

            }

            Volume = _MaxVolume;


        }

        private void UpdateFlowRate()
        {
            AddFlowRateToAggregate(_FlowRateViewModel.FlowRate);
            if(GetCanFlowRatesBeAveraged()) { UpdateDisplayedFlowRate(); }
        }

        private void SubscribeToEvents()
        {
            _FlowRateViewModel.PropertyChanged += _FlowRateViewModel_PropertyChanged;
        }

        private void UnsubscribeFromEvents()
        {
            _FlowRateViewModel.PropertyChanged -= _FlowRateViewModel_PropertyChanged;
        }

        private bool _Disposed;
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                // Unsubscribes only once and only on explicit disposal; base.Dispose is still
                // called every time.
                if (disposing)
                {
                    UnsubscribeFromEvents();
                }
                _Disposed = true;
            }

            base.Dispose(disposing);
        }


    }
}
