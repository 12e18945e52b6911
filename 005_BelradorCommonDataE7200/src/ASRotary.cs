/*
 * Per-step row linking a Header, through HeaderId, to rotary valve, transfer line and sample
 * readings, each stored with its setpoint and nullable so a step can leave it unset.
 */
namespace Belrador.Common.Data.E7200
{
    using System;
    
    public partial class ASRotary
    {
        public long HeaderId { get; set; }
        public long ASRotaryId { get; set; }
        public string Step { get; set; }
        public string Inlet { get; set; }
        public Nullable<int> RotaryValve { get; set; }
        public Nullable<int> RotaryValveSetpoint { get; set; }
        public Nullable<int> TransferLine { get; set; }
        public Nullable<int> TransferLineSetpoint { get; set; }
        public Nullable<int> Sample { get; set; }
        public Nullable<int> SampleSetpoint { get; set; }
    
        public virtual Header Header { get; set; }
    }
}
