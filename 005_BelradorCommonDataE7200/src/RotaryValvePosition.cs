/*
 * Per-step state of the stream, trap and loop valves of a run: each valve's position as text plus
 * its measured voltage and voltage setpoint, all nullable, tied to a Header by HeaderId.
 */
namespace Belrador.Common.Data.E7200
{
    using System;
    
    public partial class RotaryValvePosition
    {
        public long HeaderId { get; set; }
        public long RotaryValvePositionId { get; set; }
        public string Step { get; set; }
        public string StreamPosition { get; set; }
        public string TrapPosition { get; set; }
        public string LoopPosition { get; set; }
        public Nullable<double> StreamVoltage { get; set; }
        public Nullable<double> TrapVoltage { get; set; }
        public Nullable<double> LoopVoltage { get; set; }
        public Nullable<double> StreamVoltageSetpoint { get; set; }
        public Nullable<double> TrapVoltageSetpoint { get; set; }
        public Nullable<double> LoopVoltageSetpoint { get; set; }
    
        public virtual Header Header { get; set; }
    }
}
