using System.Linq;

namespace Belrador.Common.Collections
{
    /// <summary>
    /// Holds timestamped pressure readings and averages a flow rate across a second queue of the
    /// same size.
    /// </summary>
    public class FlowRateTracker : FixedConcurrentQueue<FlowRateItem>
    {
        private double _CanisterVolume;

        /// <summary>
        /// Collection of flow rates that match the size of the FlowRateTracker.
        /// </summary>
        private FixedConcurrentQueue<double> _FlowRates;

        private double _Atmosphere;

        /// <summary>
        /// The atmosphere must be in the same pressure unit as the readings; it defaults to the
        /// sea-level psia value.
        /// </summary>
        public FlowRateTracker(int size, double canisterVolume, double atmosphere = 14.7)
            : base(size)
        {
            _CanisterVolume = canisterVolume;
            _FlowRates = new FixedConcurrentQueue<double>(size);
            _Atmosphere = atmosphere;
        }

        /// <summary>
        /// Calculates the flow rate.
        /// </summary>
        public double FlowRate
        {
            get
            {
                // Average throws when no readings have been added yet.
                return _FlowRates.Average();
            }
        }

        public override void Enqueue(FlowRateItem obj)
        {
            // The trim happens before the calculation, so the rate covers only the retained
            // window.
            base.Enqueue(obj);
            CalculateFlowRate();
        }

        /// <summary>
        /// Flow is the change in pressure over atmosphere times canister volume, per minute. For
        /// example, a 1.47 rise at 14.7 with 6000 volume over 60 s gives 600.
        /// </summary>
        private void CalculateFlowRate()
        {
            // dP: change in pressure
            var dP = this.Last().Value - this.First().Value;

            // dT: change in time between the first and last value in the FlowRateTracker queue
            var dT = (this.Last().DT - this.First().DT).TotalSeconds;

            // With a single reading or equal timestamps, dT is zero and no rate can be derived.
            if (dT == 0)
                return;

            // Final flow rate.
            var flowRate = ((dP / _Atmosphere) * _CanisterVolume) * (60 / dT);

            _FlowRates.Enqueue(flowRate);
        }
    }
}
