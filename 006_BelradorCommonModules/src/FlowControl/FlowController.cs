/*
 * Estimates flow rate and delivered volume from successive reservoir pressure readings and steers
 * a proportional-valve DAC toward a flow-rate setpoint. A caller starts a run with StartFlowing or
 * StartFlowingStaticDAC, feeds pressures through TakeReservoirPressureSamples, and polls
 * GetProportionalValveDAC for the next valve value. StopFlowing ends the run and carries its
 * volume forward. Three small queues hold the latest pressures, flow estimates and DAC values, and
 * averages over them smooth each update. State changes are published on FlowEvent through the
 * event aggregator so that view models can follow them.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Belrador.Common.Collections;
using Belrador.Common.Modules.FlowControl.Events;
using Prism.Events;
using Prism.Mvvm;

namespace Belrador.Common.Modules.FlowControl
{
    public sealed class FlowController : BindableBase
    {
        /// <summary>
        /// Multiplier in the flow-rate formula, applied to the pressure change across the full
        /// pressure queue.
        /// </summary>
        private const byte _FlowRateTimeIntergalInSeconds = 30;

        public double _CanisterVolume;

        private byte _CalculatedProportionalValveDAC;
        private double _ExtendedVolume;
        private double _FlowRate;
        private double _FlowRateSetpoint;
        private bool _IsFlowing;
        private bool _IsStaticDAC;
        private double _TotalVolumeOffset;
        private double _Volume;
        private double _VolumeSetpoint;

        private readonly IEventAggregator _EventAggregator;

        /// <summary>
        /// Holds recent flow-rate estimates; FlowRate is their average.
        /// </summary>
        private readonly FixedConcurrentQueue<double> _FlowRateReadingsOver2Seconds = new FixedConcurrentQueue<double>(5);

        /// <summary>
        /// Holds recent reservoir pressures; once the queue is full, the flow rate uses the
        /// difference between the newest and the oldest.
        /// </summary>
        private readonly FixedConcurrentQueue<double> _ReservoirPressureReadingsOver2Seconds = new FixedConcurrentQueue<double>(5);

        /// <summary>
        /// Holds DAC values as doubles, so fractional steps from AdjustmentFlowRate build up before
        /// the average is cast to a byte.
        /// </summary>
        private readonly FixedConcurrentQueue<double> _DAC = new FixedConcurrentQueue<double>(5);

        public FlowController(IEventAggregator eventAggregator, double canisterVolume)
        {
            _EventAggregator = eventAggregator;
            _CanisterVolume = canisterVolume;
        }

        public string DACStatus
        {
            get
            {
                double percent = 0;

                // Example: a DAC of 128 gives 128 / 255 × 100 ≈ 50.2, shown as "128 50 DAC".
                if (_CalculatedProportionalValveDAC != 0)
                    percent = Convert.ToDouble(_CalculatedProportionalValveDAC) / Convert.ToDouble((byte)255) * 100;

                return string.Format("{0} {1} DAC", _CalculatedProportionalValveDAC.ToString("N0"), percent.ToString("N0"));
            }
        }

        public double ExtendedVolume
        {
            get { return _ExtendedVolume; }
            private set { SetProperty(ref _ExtendedVolume, value); }
        }

        public double FinalReservoirPressure
        {
            get;
            private set;
        }

        public double FinalSystemPressure
        {
            get;
            private set;
        }

        public double FlowRate
        {
            get { return _FlowRate; }
            private set { SetProperty(ref _FlowRate, value); }
        }

        public double FlowRateSetpoint
        {
            get { return _FlowRateSetpoint; }
            private set { SetProperty(ref _FlowRateSetpoint, value); }
        }

        public string FlowRateStatus
        {
            get { return string.Format("{0} ({1}) cc/m", FlowRate.ToString("N1"), FlowRateSetpoint.ToString("N1")); }
        }

        public double InitialReservoirPressure
        {
            get;
            private set;
        }

        public double InitialSystemPressure
        {
            get;
            private set;
        }

        public bool IsFlowing
        {
            get { return _IsFlowing; }
            private set
            {
                // Only a real change publishes a snapshot, so setting the same value twice sends
                // nothing.
                if (SetProperty(ref _IsFlowing, value))
                {
                    RaiseEventAggregator();
                }
            }
        }

        public byte FinalDAC
        {
            get;
            private set;
        }

        public byte StartingDAC
        {
            get;
            private set;
        }

        public double TotalVolume
        {
            // Volume of the current run plus what StopFlowing carried over from earlier runs; the
            // Volume setter raises this property's change notice.
            get { return Volume + ExtendedVolume; }
        }

        public double TotalVolumeOffset
        {
            get { return _TotalVolumeOffset; }
            private set { SetProperty(ref _TotalVolumeOffset, value); }
        }

        public double Volume
        {
            get { return _Volume; }
            private set
            {
                if (SetProperty(ref _Volume, value))
                {
                    RaisePropertyChanged("TotalVolume");
                }
            }
        }

        public double VolumeSetpoint
        {
            get { return _VolumeSetpoint; }
            private set { SetProperty(ref _VolumeSetpoint, value); }
        }

        public string VolumeStatus
        {
            get { return string.Format("{0} ({1}) cc", TotalVolume.ToString("N0"), VolumeSetpoint.ToString("N0")); }
        }

        private void RaiseEventAggregator()
        {
            if (_EventAggregator == null)
                return;

            byte dac = 0;
            // In static mode the snapshot reports StartingDAC, because the calculated value is not
            // adjusted in that mode.
            if (_IsStaticDAC) dac = StartingDAC;
            else dac = _CalculatedProportionalValveDAC;

            var data = new FlowData(IsFlowing, dac, FlowRate, FlowRateSetpoint, TotalVolume, VolumeSetpoint);
            _EventAggregator.GetEvent<FlowEvent>().Publish(new FlowChanged(data));
        }

        private void RaiseClearFlowRateDisplay()
        {
            if (_EventAggregator != null)
                _EventAggregator.GetEvent<ClearFlowRateDisplayEvent>().Publish(new ClearFlowRateDisplayEventArgs(true));
        }

        public void CalculateFlowRateAndVolume(double reservoirPressure)
        {
            // No rate or volume is produced until the pressure queue reports full; StartFlowing
            // clears the queue, so each run waits for a fresh set of readings.
            _ReservoirPressureReadingsOver2Seconds.Enqueue(reservoirPressure);
            if (_ReservoirPressureReadingsOver2Seconds.IsFull)
            {
                //Get the difference between the start and end reservoir pressure reading.
                var difference = Math.Round(_ReservoirPressureReadingsOver2Seconds.Last() - _ReservoirPressureReadingsOver2Seconds.First(), 3);

                //Calculate the current flow rate based on the canister volume and the difference.
                double flowRate = (difference / 14.7) * _CanisterVolume * _FlowRateTimeIntergalInSeconds;

                // Example: a rise of 0.49 with a canister volume of 2 gives 0.49 / 14.7 × 2 × 30 =
                // 2.0 before averaging. Volume below is measured from InitialReservoirPressure
                // rather than from the queue's oldest reading, then shifted by TotalVolumeOffset.
                _FlowRateReadingsOver2Seconds.Enqueue(flowRate);
                //Get the average of the flow rate readings.
                FlowRate = Math.Round(_FlowRateReadingsOver2Seconds.Average(), 2);
                //Calculate the current volume based on the latest reservoir pressure.
                Volume = ((_ReservoirPressureReadingsOver2Seconds.Last() - InitialReservoirPressure) / 14.7) * _CanisterVolume + TotalVolumeOffset;
            }
        }

        public void ClearFlowRateReadings()
        {
            _FlowRateReadingsOver2Seconds.Clear();
        }

        public void ClearReservoirPressureSamples()
        {
            _ReservoirPressureReadingsOver2Seconds.Clear();
        }

        /// <summary>
        /// Each non-static call runs one adjustment step and pushes one value into the DAC queue,
        /// so how often this is called sets how fast the valve moves.
        /// </summary>
        public byte GetProportionalValveDAC()
        {
            if (_IsStaticDAC)
                return StartingDAC;
            else
            {
                AdjustmentFlowRate();
                return _CalculatedProportionalValveDAC;
            }
        }

        public void SetFinalSystemPressure(double value)
        {
            FinalSystemPressure = value;
        }

        public void SetData(double flowRateSetpoint, double volumeSetpoint, byte startingDAC, double totalVolumeOffset, double reservoirPressure, double systemPressure)
        {
            // Records the run's setpoints and starting pressures; the final pressures start equal
            // to the initial ones until StopFlowing or SetFinalSystemPressure replaces them.
            VolumeSetpoint = volumeSetpoint;
            StartingDAC = startingDAC;
            InitialReservoirPressure = reservoirPressure;
            FinalReservoirPressure = reservoirPressure;
            InitialSystemPressure = systemPressure;
            FinalSystemPressure = systemPressure;

            //If the total calculated volume offset is positive:
            //  Leave it alone
            //
            //If the total calculated volume offset is negative:
            //  -Divide it by 3.  -50 will be -16.67; -30 will be -10; and etc.
            //  -Make sure the result cannot be smaller than -5
            if (totalVolumeOffset < 0)
                totalVolumeOffset /= 3;

            // Example: -12 becomes -4 and is kept, while -30 becomes -10 and is raised to -5. The
            // field is written directly, so no change notice is raised.
            if (totalVolumeOffset < -5)
                _TotalVolumeOffset = -5;
            else
                _TotalVolumeOffset = totalVolumeOffset;


            // This compares the divided but unclamped local value; an offset above the volume
            // setpoint becomes the current Volume, and FlowRate is set to zero.
            if (totalVolumeOffset > volumeSetpoint)
            {
                Volume = totalVolumeOffset;
                FlowRate = 0;
            }
        }

        public void StartFlowing(double flowRateSetpoint, double volumeSetpoint, byte startingDAC, double totalVolumeOffset, double reservoirPressure, double systemPressure, double minflowrate = 10)
        {
            SetData(flowRateSetpoint, volumeSetpoint, startingDAC, totalVolumeOffset, reservoirPressure, systemPressure);

            //Maximum allowed flow rate is 250
            if (flowRateSetpoint >= 250)
            {
                FlowRateSetpoint = 250;
            }
            //Minimum allowed flow rate is minflowrate (10 by default)
            else if (flowRateSetpoint <= minflowrate)
            {
                FlowRateSetpoint = minflowrate;
            }
            else
            {
                FlowRateSetpoint = flowRateSetpoint;
            }

            // Filling every slot with StartingDAC makes the first adjustment start its average
            // from the starting DAC.
            for(int x = 0; x < _DAC.Size; x++)
            {
                _DAC.Enqueue(StartingDAC);
            }

            _ReservoirPressureReadingsOver2Seconds.Clear();
            _IsStaticDAC = false;
            // IsFlowing is set last, so the snapshot it publishes already reflects the new
            // setpoint and the dynamic mode.
            IsFlowing = true;
        }

        public void StartFlowingStaticDAC(byte startingDAC, double reservoirPressure)
        {
            // Ending any current run first moves its volume into ExtendedVolume and captures
            // FinalDAC.
            StopFlowing();

            StartingDAC = startingDAC;
            InitialReservoirPressure = reservoirPressure;

            _IsStaticDAC = true;
            IsFlowing = true;
        }

        public void StopFlowing()
        {
            // The stop snapshot is published before the calculated DAC is zeroed, so in dynamic
            // mode it carries the last value used.
            IsFlowing = false;
            ExtendedVolume += Volume;
            Volume = 0;
            FinalDAC = _CalculatedProportionalValveDAC;
            _CalculatedProportionalValveDAC = 0;

            // FinalReservoirPressure keeps its earlier value when no pressures were queued.
            if (_ReservoirPressureReadingsOver2Seconds.Any())
                FinalReservoirPressure = _ReservoirPressureReadingsOver2Seconds.Last();
        }

        #region Clear

        public void Clear()
        {
            // Resets values and queues but leaves IsFlowing, StartingDAC, TotalVolumeOffset and
            // the recorded pressures unchanged; the snapshot and the clear event published at the
            // end inform subscribers.
            _CalculatedProportionalValveDAC = 0;
            FinalDAC = 0;
            FlowRate = 0;
            FlowRateSetpoint = 0;
            ExtendedVolume = 0;
            Volume = 0;
            VolumeSetpoint = 0;
            _IsStaticDAC = false;

            ClearReservoirPressureSamples();
            ClearFlowRateReadings();

            _DAC.Clear();

            RaiseEventAggregator();
            RaiseClearFlowRateDisplay();
        }

        public void ResetFlow(double pvDac = 60)
        {
            // Restarts the DAC average from pvDac (60 by default) and discards flow estimates; the
            // queued pressures and the volume are kept.
            _CalculatedProportionalValveDAC = 0;
            FlowRate = 0;
            _DAC.Clear();
            for(int x = 0; x< _DAC.Size; x++)
            {
                _DAC.Enqueue(pvDac);
            }
            ClearFlowRateReadings();

            RaiseEventAggregator();
            RaiseClearFlowRateDisplay();
        }

        #endregion

        #region Take Sample

        public void TakeReservoirPressureSamples(double reservoirPressure)
        {
            try
            {
                if (!IsFlowing) //No need to take samples if we're not using them.
                    return;

                //Determine the flow rate and volume based on the new reservoir pressure
                CalculateFlowRateAndVolume(reservoirPressure);

                //Raise an event notifying any subscribers that something changed.
                RaiseEventAggregator();
            }
            catch (Exception ex)
            {
                // Failures are written to the debug output and not rethrown, so the caller goes on
                // with its next sample.
                System.Diagnostics.Debug.WriteLine(string.Format("{0} Error: {1}", nameof(TakeReservoirPressureSamples), ex.Message));
            }
        }

        #endregion

        #region Adjustment

        private void AdjustmentFlowRate()
        {
            // Skipped when not flowing, when the DAC queue is empty, or when the setpoint is zero,
            // where the ratio below would not be finite.
            if (!IsFlowing || !_DAC.Any() || FlowRateSetpoint == 0)
                return;

            double calculatedNewDAC = 0;
            // averageFlowRate holds the average of the queued DAC values, the base that each
            // branch below adds to or subtracts from.
            double averageFlowRate = _DAC.Average();

            double ratio = FlowRate / FlowRateSetpoint;
            bool isOverFlowing = FlowRate > FlowRateSetpoint;

            // Example: FlowRate 70 against a setpoint of 100 gives ratio 0.7 and percentError 30.
            double percentError = Math.Abs(100 - ((ratio) * 100));

            // Below a setpoint of 20 the steps are at most 1; at higher setpoints they reach 3.
            if (FlowRateSetpoint < 20)
            {
                #region DAC Adjustments for Lower Flow Rates

                if (isOverFlowing)
                {
                    if (percentError < 5)
                    { calculatedNewDAC = averageFlowRate; }
                    else if (percentError < 10)
                    { calculatedNewDAC = averageFlowRate; }
                    else if (percentError < 20)
                    { calculatedNewDAC = averageFlowRate - .2; }
                    else if (percentError < 30)
                    { calculatedNewDAC = averageFlowRate - .4; }
                    else if (percentError < 40)
                    { calculatedNewDAC = averageFlowRate - 0.4; }
                    else if (percentError < 50)
                    { calculatedNewDAC = averageFlowRate - .5; }
                    else
                    { calculatedNewDAC = averageFlowRate - 1; }
                }
                else
                {
                    if (percentError < 5)
                    { calculatedNewDAC = averageFlowRate; }
                    else if (percentError < 10)
                    { calculatedNewDAC = averageFlowRate; }
                    else if (percentError < 20)
                    { calculatedNewDAC = averageFlowRate + 0.25; }
                    else if (percentError < 30)
                    { calculatedNewDAC = averageFlowRate + 0.3; }
                    else if (percentError < 40)
                    { calculatedNewDAC = averageFlowRate + 0.4; }
                    else if (percentError < 50)
                    { calculatedNewDAC = averageFlowRate + 0.5; }
                    else
                    { calculatedNewDAC = averageFlowRate + 1; }
                }

                #endregion DAC Adjustments for Lower Flow Rates
            }
            else
            {
                #region DAC Adjustments for Higher Flow Rates

                if (isOverFlowing)
                {
                    if (percentError < 5)
                    { calculatedNewDAC = averageFlowRate; }
                    else if (percentError < 10)
                    { calculatedNewDAC = averageFlowRate - .5; }
                    else if (percentError < 20)
                    { calculatedNewDAC = averageFlowRate - 1; }
                    else
                    { calculatedNewDAC = averageFlowRate - 1; }
                }
                else
                {
                    // Example: setpoint 100 with FlowRate 70 is 30% under, so the step is +2;
                    // setpoint 50 with the same 30% falls to the last branch and gets +1.
                    if (percentError < 5)
                    { calculatedNewDAC = averageFlowRate; }
                    else if (percentError < 10)
                    { calculatedNewDAC = averageFlowRate + .5; }
                    else if (percentError < 20)
                    { calculatedNewDAC = averageFlowRate + 1; }
                    else if (percentError >= 20 && percentError <= 80 && FlowRateSetpoint >= 60)
                    { calculatedNewDAC = averageFlowRate + 2; }
                    else if (percentError > 80 && FlowRateSetpoint >= 60)
                    { calculatedNewDAC = averageFlowRate + 3; }
                    else
                    {
                        calculatedNewDAC = averageFlowRate + 1;
                    }
                }

                #endregion DAC Adjustments for Higher Flow Rates
            }

            // The step is averaged with the values already queued, so a single step moves the
            // result by only part of its size.
            _DAC.Enqueue(calculatedNewDAC);

            var averageDAC = _DAC.Average();
            //cap to 255
            if (averageDAC > 255)
               averageDAC = 255;

            if (averageDAC < 0)
                averageDAC = 0;

            // The clamp keeps the average within 0 to 255 and the byte cast drops any fraction, so
            // 60.9 becomes 60.
            _CalculatedProportionalValveDAC = (byte)averageDAC;
        }

        #endregion
    }
}
