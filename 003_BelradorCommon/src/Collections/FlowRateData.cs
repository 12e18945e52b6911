/*
 * Mutable record of one flow-rate run: times, elapsed minutes, volume against setpoint, current
 * and average rates, and initial and final reservoir and system readings; nothing is derived, so
 * callers fill every property.
 */
using System;

namespace Belrador.Common.Collections
{
    public class FlowRateData
    {
        public byte DAC { get; set; }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public double TotalMinutes { get; set; }

        public double Volume { get; set; }

        public double VolumeSetpoint { get; set; }

        public double FlowRate { get; set; }

        public double AverageFlowRate { get; set; }

        public double ReservoirInitial { get; set; }

        public double ReservoirFinal { get; set; }

        public double SystemInitial { get; set; }

        public double SystemFinal { get; set; }
    }
}
