/*
 * Per-step gas flow record of a run, holding volumes, flow rate and system and reservoir pressures
 * as nullable doubles, each measured value next to its setpoint or paired as initial and final
 * values.
 */
namespace Belrador.Common.Data.E7200
{
    using System;
    
    public partial class Flow
    {
        public long HeaderId { get; set; }
        public long FlowId { get; set; }
        /// <summary>
        /// Required link to the FlowType lookup row; unlike the readings it is not nullable.
        /// </summary>
        public long FlowTypeId { get; set; }
        public string Step { get; set; }
        public long DurationInSeconds { get; set; }
        public Nullable<double> InitialVolume { get; set; }
        public Nullable<double> Volume { get; set; }
        public Nullable<double> VolumeSetpoint { get; set; }
        public Nullable<double> FlowRate { get; set; }
        public Nullable<double> FlowRateSetpoint { get; set; }
        public Nullable<double> InitialSystemPressure { get; set; }
        public Nullable<double> FinalSystemPressure { get; set; }
        public Nullable<double> InitialReservoirPressure { get; set; }
        public Nullable<double> FinalReservoirPressure { get; set; }
        public long InitialProportionalValveDAC { get; set; }
        public long FinalProportionalValveDAC { get; set; }
    
        public virtual FlowType FlowType { get; set; }
        public virtual Header Header { get; set; }
    }
}
