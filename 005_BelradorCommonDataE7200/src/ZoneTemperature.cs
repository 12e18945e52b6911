/*
 * Per-step temperatures of a run's heated zones, from the M1 to M4 zones to the valve plates,
 * transfer lines and bulkheads, each as a nullable int reading beside its setpoint.
 */
namespace Belrador.Common.Data.E7200
{
    using System;
    
    public partial class ZoneTemperature
    {
        /// <summary>
        /// HeaderId is the foreign key to Header by name; ZoneTemperatureId is the key.
        /// </summary>
        public long HeaderId { get; set; }
        public long ZoneTemperatureId { get; set; }
        public string Step { get; set; }
        public Nullable<int> M1 { get; set; }
        public Nullable<int> M1Setpoint { get; set; }
        public Nullable<int> M2 { get; set; }
        public Nullable<int> M2Setpoint { get; set; }
        public Nullable<int> M3 { get; set; }
        public Nullable<int> M3Setpoint { get; set; }
        public Nullable<int> M4 { get; set; }
        public Nullable<int> M4Setpoint { get; set; }
        public Nullable<int> FrontRotaryValvePlate { get; set; }
        public Nullable<int> FrontRotaryValvePlateSetpoint { get; set; }
        public Nullable<int> BackRotaryValvePlate { get; set; }
        public Nullable<int> BackRotaryValvePlateSetpoint { get; set; }
        public Nullable<int> GCTransferLine { get; set; }
        public Nullable<int> GCTransferLineSetpoint { get; set; }
        public Nullable<int> SampleTransferLine { get; set; }
        public Nullable<int> SampleTransferLineSetpoint { get; set; }
        public Nullable<int> M1BulkHead { get; set; }
        public Nullable<int> M1BulkHeadSetpoint { get; set; }
        public Nullable<int> M2BulkHead { get; set; }
        public Nullable<int> M2BulkHeadSetpoint { get; set; }
        /// <summary>
        /// These two M3 values have no setpoint, unlike every other reading here, and record the
        /// warmest and coldest M3 temperatures.
        /// </summary>
        public Nullable<int> M3WarmestTemperature { get; set; }
        public Nullable<int> M3ColdestTemperature { get; set; }
    
        public virtual Header Header { get; set; }
    }
}
